/*
 * Manages mail profiles through the ProfMan Profiles collection: creating, deleting and listing
 * them, choosing one to use, and removing services named MSPST MS or MSUPST MS whose stored path
 * no longer exists. Each method creates its own ProfilesClass and walks the collection with
 * indexes from 1 to Count inclusive. Any exception is logged rather than thrown, so callers see
 * only empty or unchanged results.
 */
using System;
using System.Collections.Generic;
using ProfMan;
using System.Windows.Forms;
using System.IO;

namespace SydeNo.Outlook
{
    public class Profile
    {
        public static void CreateProfile(string theProfileName)
        {
            try
            {
                Profiles profiles = new ProfilesClass();
                for (int i = 1; i <= profiles.Count; i++)
                {
                    // The comparison ignores case, so an existing "work" keeps "Work" from being
                    // added.
                    string pName = profiles[i].Name.ToLower();
                    if (pName == theProfileName.ToLower())
                        return;
                }

                profiles.Add(theProfileName, false, false, 0);
            }
            catch (Exception ex)
            {
                Log.Add("Can not create profile: " + theProfileName, ex);
            }
        }

        public static void DeleteProfile(string theProfileName)
        {
            try
            {
                Profiles profiles = new ProfilesClass();
                for (int i = 1; i <= profiles.Count; i++)
                {
                    // Unlike CreateProfile, this match is case-sensitive, and only the first
                    // matching profile is deleted.
                    if (profiles[i].Name == theProfileName)
                    {
                        profiles.Delete(i);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Add("Can not delete profile: " + theProfileName, ex);
            }
        }

        public static List<string> ProfileList()
        {
            List<string> profiles = new List<string>();
            try
            {
                Profiles profs = new ProfilesClass();
                for (int i = 1; i <= profs.Count; i++)
                {
                    profiles.Add(profs[i].Name);
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }

            // On error, the names read before the failure are still returned.
            return profiles;
        }

        public static void ClearUp()
        {
            try
            {

                Profiles profiles = new ProfilesClass();
                for (int i = 1; i <= profiles.Count; i++)
                {
                    ProfMan.Profile profile = profiles[i];
                    for (int j = 1; j <= profile.Services.Count; j++)
                    {
                        Service service = profile.Services[j];
                        if (service.ServiceName == "MSPST MS" || service.ServiceName == "MSUPST MS")
                        {
                            // The value read from the first provider is treated as a file path and
                            // checked on disk.
                            object o1 = service.Providers[1].ProfSect[0x6700001E];
                            if (!File.Exists(o1.ToString()))
                            {
                                // Breaks after a deletion because the remaining services shift
                                // down one index, so at most one service per profile is removed
                                // per call. Any exception, such as a null value, ends the sweep
                                // for all remaining profiles.
                                profile.Services.Delete(j);
                                break;
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }
        }

        public static string GetFirstAvailableProfile()
        {
            try
            {

                string result = "";
                Profiles profiles = new ProfilesClass();
                if (profiles.Count == 0)
                    return "";

                for (int i = 1; i <= profiles.Count; i++)
                {
                    // A default profile wins even if it is named ForSydeNoOnly, because
                    // only the second loop skips that name.
                    if (profiles[i].Default)
                        return profiles[i].Name;
                }

                for (int i = 1; i <= profiles.Count; i++)
                {
                    if (profiles[i].Name == "ForSydeNoOnly")
                        continue;
                    else
                    {
                        result = profiles[i].Name;
                        break;
                    }
                }


                // Example: with no default and the profiles ForSydeNoOnly and Work, Work
                // is returned; with only ForSydeNoOnly the result is empty.
                return result;
            }
            catch (Exception ex)
            {
                Log.Add(ex);
                return "";
            }
        }
    }
}

/*
 * Stand-in for ProfMan, the MAPI profile manager (Control Panel > Mail). A profile is a text file
 * "<name>.profile" in one folder (SYDENO_MAPI_PROFILES, else "MAPI Profiles" under the user's
 * application data), a line a PST store: its file path, then optionally a tab and its display
 * name. The file "Default" there names the default profile. Names compare without case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Redemption;

namespace ProfMan
{
    static class ProfileFolder
    {
        public static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SYDENO_MAPI_PROFILES");
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MAPI Profiles");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static List<string> Names()
        {
            return Directory.GetFiles(Path, "*.profile").Select(System.IO.Path.GetFileNameWithoutExtension)
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// The profile's file, found without case; a missing profile reads as a FileNotFoundException.
        /// </summary>
        public static string FileOf(string name)
        {
            string found = Names().FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return System.IO.Path.Combine(Path, (found ?? name) + ".profile");
        }

        public static List<string> Lines(string name)
        {
            return File.ReadAllLines(FileOf(name)).Where(l => l.Trim() != "").ToList();
        }

        public static string DefaultFile
        {
            get { return System.IO.Path.Combine(Path, "Default"); }
        }
    }

    public class Profiles : RDOCollection<Profile>
    {
        public Profiles()
        {
            List = ProfileFolder.Names().Select(n => new Profile { Name = n }).ToList();
        }

        public Profile Add(string profileName, bool defaultProfile, bool showDialog, int parentWindowHandle)
        {
            File.AppendAllText(ProfileFolder.FileOf(profileName), "");
            if (defaultProfile)
                File.WriteAllText(ProfileFolder.DefaultFile, profileName);
            Profile profile = new Profile { Name = profileName };
            List.Add(profile);
            return profile;
        }

        public void Delete(int index)
        {
            File.Delete(ProfileFolder.FileOf(this[index].Name));
            List.RemoveAt(index - 1);
        }
    }

    public class ProfilesClass : Profiles
    {
    }

    public class Profile
    {
        public string Name;

        public bool Default
        {
            get
            {
                return File.Exists(ProfileFolder.DefaultFile)
                    && string.Equals(File.ReadAllText(ProfileFolder.DefaultFile).Trim(), Name, StringComparison.OrdinalIgnoreCase);
            }
        }

        public Services Services
        {
            get { return new Services(Name); }
        }
    }

    /// <summary>
    /// A profile's services: each store line is one Unicode PST service.
    /// </summary>
    public class Services : RDOCollection<Service>
    {
        string profileName;

        internal Services(string profileName)
        {
            this.profileName = profileName;
            List = ProfileFolder.Lines(profileName).Select(l => new Service(l)).ToList();
        }

        public void Delete(int index)
        {
            List.RemoveAt(index - 1);
            File.WriteAllLines(ProfileFolder.FileOf(profileName), List.Select(s => s.Line));
        }
    }

    public class Service
    {
        internal string Line;
        public string ServiceName = "MSUPST MS";
        public RDOCollection<Provider> Providers = new RDOCollection<Provider>();

        internal Service(string line)
        {
            Line = line;
            // The store provider's section holds the file path under PR_PST_PATH.
            Providers.List.Add(new Provider());
            Providers[1].ProfSect[0x6700001E] = line.Split('\t')[0];
        }
    }

    public class Provider
    {
        public Dictionary<int, object> ProfSect = new Dictionary<int, object>();
    }
}

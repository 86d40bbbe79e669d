/*
 * A dashboard check that compares the running assembly version with the one published at
 * SettingLinkforLatestVersion. Check downloads that text to a temp file, sending the version and
 * license summary from GetVersionNumber as the user-agent. GetLatestVersion then parses the text
 * into a version number and download links. Status turns false only when a newer version exists.
 * Network or parse failures are logged and leave Status true.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace Dashboard
{
    public class LatestVersion : CheckItemBase
    {
        public static Version CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version;
        public static string SettingLinkforLatestVersion;
        public string DownloadLink = "";
        public string DownloadLinkSecondary = "";
        public Version LatestVersionNumber = new Version();

        public LatestVersion()
        {
            Name = "Latest Version";
        }
        public string GetVersionNumber()
        {
            try
            {
                string value = CurrentVersion.ToString();
                if (Common.License.Base.CurrentLicense.LicenseType != "Trial")
                {
                    value += " " +
                        Common.License.Base.CurrentLicense.Description + " "
                        + Common.License.Base.CurrentLicense.LicenseType + " "
                        + Common.License.Base.CurrentLicense.ExpiredDate.ToShortDateString();

                }
                else value += " " + Common.License.Base.CurrentLicense.LicenseType.Substring(0, 1);
                return value;
            }
            catch (Exception e)
            {
                Log.Add(e);
            }
            return "Error";
        }
        public override void Check()
        {
            Status = true;
            Result = "";
            try
            {
                string filename = SydeNo.Messages.Cache.TempFileName() + @" latestversion.txt";
                using (WebClient client = new WebClient())
                {
                    string NowVersion = "SydeNo Version: " + GetVersionNumber();
                    client.Headers.Add("user-agent", NowVersion);
                    client.DownloadFile(SettingLinkforLatestVersion, filename);
                }

                using (StreamReader sr = new StreamReader(filename))
                {
                    string oneLine = sr.ReadToEnd();

                    GetLatestVersion(oneLine);
                    sr.Close();
                }
                File.Delete(filename);
                if (CurrentVersion < LatestVersionNumber)
                {
                    Result = String.Format("New version is availble at {0}. The latest version is {1}, runnning version is: {2}",
                        DownloadLink, LatestVersionNumber, CurrentVersion);
                    Status = false;
                }
            }
            catch (Exception e)
            {
                Log.Add("Can not connect the page for latest version:" + SettingLinkforLatestVersion, e);
            }
        }
        void GetLatestVersion(string line)
        {
            try
            {
                // Expects key=value pairs separated by semicolons, where only the position counts.
                // For example, "v=2.1.0;a=x;b=y" gives version 2.1.0, link x and secondary link y.
                // If parsing fails partway, the fields already set are kept.
                string[] paraList = line.Split(";".ToCharArray());
                for (int i = 0; i < paraList.Length; i++)
                {
                    string[] s = paraList[i].Split("=".ToCharArray());
                    if (i == 0) LatestVersionNumber = new Version(s[1]);
                    if (i == 1) DownloadLink = s[1];
                    if (i == 2) DownloadLinkSecondary = s[1].Trim();
                }
            }
            catch (Exception e)
            {
                Log.Add("Can not parse latest version infromation" + line, e);
            }
        }

    }
}

/*
 * Looks up installed programs in the registry's Uninstall list by their display name.
 */
using Microsoft.Win32;

namespace Common.RegistryHelper
{
    public class InstallerList
    {
        /// <summary>
        /// The UninstallString of the program whose DisplayName matches, or "" when none does.
        /// </summary>
        public static string SearchUninstallString(string displayName)
        {
            using (RegistryKey list = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (list == null) return "";
                foreach (string name in list.GetSubKeyNames())
                {
                    using (RegistryKey one = list.OpenSubKey(name))
                    {
                        if (one != null && (one.GetValue("DisplayName") as string) == displayName)
                            return (one.GetValue("UninstallString") as string) ?? "";
                    }
                }
            }
            return "";
        }
    }
}

/*
 * Registers the .pst file type for the current user, so opening a PST runs
 * "<ProgramFullPath>" "%1" /OpenPST.
 */
using Microsoft.Win32;

namespace Common.RegistryHelper
{
    public class FileType
    {
        public string ProgramFullPath = "";

        public void Register()
        {
            using (RegistryKey ext = Registry.CurrentUser.CreateSubKey(@"Software\Classes\.pst"))
                ext.SetValue("", "EmailSafe.PST");
            using (RegistryKey command = Registry.CurrentUser.CreateSubKey(@"Software\Classes\EmailSafe.PST\shell\open\command"))
                command.SetValue("", "\"" + ProgramFullPath + "\" \"%1\" /OpenPST");
        }
    }
}

using Microsoft.Win32;
using System.IO;
using Common.RegistryHelper;

namespace Dashboard
{
    public class OutllookInstalled : CheckItemBase
    {
        public OutllookInstalled()
        {
            Name = "Microsoft Office Outlook installation";
        }

        public override void Check()
        {
            Status = false;
            Result += "\r\n Microsoft Office Outlook can not be found";

            if (Common.RegistryHelper.InstallerList.SearchUninstallString("Microsoft Office Outlook 2003") != "")
            {
                Status = true;
                Result = "";
            }
            else if (File.Exists(@"C:\Program Files\Microsoft Office\OFFICE10\Outlook.exe"))
            {
                Status = true;
                Result = "";
            }
            else if (File.Exists(@"C:\Program Files\Microsoft Office\OFFICE11\Outlook.exe"))
            {
                Status = true;
                Result = "";
            }
            else if (File.Exists(@"C:\Program Files\Microsoft Office\OFFICE12\Outlook.exe"))
            {
                Status = true;
                Result = "";
            }

        }

        }
}

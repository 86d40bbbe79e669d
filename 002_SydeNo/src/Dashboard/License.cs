/*
 * Reports licence state on the dashboard and enforces edition limits. Non-Enterprise editions fall
 * back from SQL Server to Access, and editions other than Enterprise, Pro and Trial may not
 * process the extensions in ProExtensionList.
 */
using System;
using System.Windows.Forms;
using Common.License;

namespace Dashboard
{
	/// <summary>
	/// Summary description for License.
	/// </summary>
	public class License :CheckItemBase
	{
		public License()
		{
			this.Name = "License";
		}
		public override void Check()
		{
			this.Status = false;
			this.Result = "";
			// An invalid licence is treated as a trial and still passes. Only a valid licence that
			// has expired fails.
			if (!Base.CurrentLicense.IsValid())
			{
				this.Status = true;
				this.Result = "This is a trial version. ";
			}
			else if (Base.CurrentLicense.IsExpired)
			{
				this.Result = "License expired";
			}
			else
				this.Status = true;
		}
		public static string CheckEnterpriseLicense()
		{

			if (Base.CurrentLicense.LicenseType != "Enterprise")
			{
				if (SydeNo.Database.ConnectionBase.SettingCurrentDatabaseType == SydeNo.Database.DatabaseType.SQLServer)
				{
					// Switches the global database setting to Access as a side effect and returns
					// the reason. An empty string means nothing changed.
					SydeNo.Database.ConnectionBase.SettingCurrentDatabaseType
						 = SydeNo.Database.DatabaseType.Access;

					return "SQL Server database is only available in Enterprise version";
				}
			}
			return "";
		}

		public static string ProExtensionList = ".pst;.eml;.msg;.nsf;";
		public static bool IsLicensedSource(string theSourcePath)
		{
			// Enterprise, Pro and Trial can always process the file types,
			// other licenses can not process the extensions in ProExtensionList.
			if (Base.CurrentLicense.LicenseType == "Enterprise")
				return true;
			else if (Base.CurrentLicense.LicenseType == "Pro")
				return true;
			else if (Base.CurrentLicense.LicenseType == "Trial")
				return true;
			else
			{
				string Extension = "";
              	try {Extension = System.IO.Path.GetExtension(theSourcePath);} catch{}

				if (Extension == "") return true;

				// Plain substring test: ".msg" is found in the list and refused, while ".zip" is
				// not found and allowed. A path without an extension is allowed.
				if (ProExtensionList.IndexOf(Extension) <0)
					return true;
				else
					return false;
			}
		}
	}
}

/*
 * Stands in for ADOX (Microsoft ADO Ext. for DDL and Security), a Windows COM library:
 * CatalogClass.Create makes the empty Access database file, here the empty SQLite file that the
 * System.Data.OleDb stand-in opens.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace ADOX
{
	public class CatalogClass
	{
		public void Create(string connectionString)
		{
			string file = SqliteStandIn.FilePath(SqliteStandIn.Get(connectionString, "Data Source") ?? "");
			if (File.Exists(file)) throw new Exception("Database already exists.");
			SqliteConnection.CreateFile(file);
		}
	}
}

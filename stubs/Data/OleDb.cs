/*
 * Stands in for Jet's OLE DB provider (System.Data.OleDb with Microsoft.Jet.OLEDB.4.0), which this
 * machine lacks and Mono only throws for: an Access file is a SQLite file opened through
 * Mono.Data.Sqlite. Only the Jet SQL that SQLite lacks is translated: SELECT TOP n, COUNTER,
 * @name parameters (bound by position, as Jet binds them) and ALTER DATABASE PASSWORD, whose
 * password is kept in the file's MSysPassword table and checked on Open against
 * "Jet OLEDB:Database Password". SqliteStandIn below is shared with the SqlClient and ADOX ones.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data
{
	internal static class SqliteStandIn
	{
		/// <summary>
		/// A value of the connection string, or null when it is not there.
		/// </summary>
		internal static string Get(string connectionString, params string[] keys)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			object value;
			foreach (string key in keys)
				if (builder.TryGetValue(key, out value)) return (string)value;
			return null;
		}

		/// <summary>
		/// Windows paths work here too: "c:\data\x.mdb" becomes "c:/data/x.mdb" off Windows.
		/// </summary>
		internal static string FilePath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}

		internal static SqliteConnection Open(string file)
		{
			SqliteConnection connection = new SqliteConnection("Data Source=" + file + ";Default Timeout=30;Synchronous=Off");
			connection.Open();
			return connection;
		}

		/// <summary>
		/// "SELECT TOP 5 A FROM B;" becomes "SELECT A FROM B LIMIT 5".
		/// </summary>
		internal static string Top(string sql)
		{
			Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
			if (!top.Success) return sql;
			return "SELECT " + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
		}

		/// <summary>
		/// Rewrites what match finds in sql, leaving quoted literals as they are.
		/// </summary>
		internal static string Replace(string sql, string pattern, MatchEvaluator rewrite)
		{
			return Regex.Replace(sql, @"'(?:[^']|'')*'|" + pattern,
				m => m.Value.StartsWith("'") ? m.Value : rewrite(m), RegexOptions.IgnoreCase);
		}

		internal static void Bind(SqliteCommand command, string name, object value)
		{
			if (value is Enum) value = Convert.ToInt64(value);
			command.Parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
		}

		internal static int Fill(SqliteCommand command, DataSet dataSet, DataTable dataTable)
		{
			using (command)
			{
				SqliteDataAdapter adapter = new SqliteDataAdapter(command);
				return dataSet != null ? adapter.Fill(dataSet) : adapter.Fill(dataTable);
			}
		}
	}
}

namespace System.Data.OleDb
{
	public enum OleDbType { BigInt, Boolean, Date, Integer, VarChar, VarWChar }

	public class OleDbConnection : IDisposable
	{
		public string ConnectionString;
		internal SqliteConnection Sqlite;

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public void Open()
		{
			string file = SqliteStandIn.FilePath(SqliteStandIn.Get(ConnectionString, "Data Source") ?? "");
			if (!File.Exists(file)) throw new Exception("Could not find file '" + file + "'.");
			Sqlite = SqliteStandIn.Open(file);
			if ((SqliteStandIn.Get(ConnectionString, "Jet OLEDB:Database Password") ?? "") != Password())
			{
				Close();
				throw new Exception("Not a valid password.");
			}
		}

		string Password()
		{
			new SqliteCommand("CREATE TABLE IF NOT EXISTS MSysPassword (PWD TEXT)", Sqlite).ExecuteNonQuery();
			return (string)new SqliteCommand("SELECT PWD FROM MSysPassword", Sqlite).ExecuteScalar() ?? "";
		}

		/// <summary>
		/// ALTER DATABASE PASSWORD newpassword oldpassword; NULL or [] stands for no password.
		/// </summary>
		internal void ChangePassword(string newPassword, string oldPassword)
		{
			if (oldPassword != Password()) throw new Exception("Not a valid password.");
			SqliteCommand command = new SqliteCommand("DELETE FROM MSysPassword; INSERT INTO MSysPassword VALUES (@PWD)", Sqlite);
			SqliteStandIn.Bind(command, "@PWD", newPassword);
			command.ExecuteNonQuery();
		}

		public void Close()
		{
			if (Sqlite != null) Sqlite.Close();
			Sqlite = null;
		}

		public void Dispose()
		{
			Close();
		}
	}

	public class OleDbParameter
	{
		public object Value;
	}

	public class OleDbParameterCollection : List<OleDbParameter>
	{
		public OleDbParameter Add(string name, OleDbType type)
		{
			OleDbParameter parameter = new OleDbParameter();
			Add(parameter);
			return parameter;
		}
	}

	public class OleDbCommand
	{
		public string CommandText;
		public OleDbConnection Connection;
		public CommandType CommandType = CommandType.Text;
		public OleDbParameterCollection Parameters = new OleDbParameterCollection();

		public OleDbCommand() {}

		public OleDbCommand(string sql, OleDbConnection connection)
		{
			CommandText = sql;
			Connection = connection;
		}

		static Regex PasswordStatement = new Regex(@"^\s*ALTER\s+DATABASE\s+PASSWORD\s+(\[[^\]]*\]|\S+)\s+(\[[^\]]*\]|\S+)\s*;?\s*$", RegexOptions.IgnoreCase);

		static string Unquote(string name)
		{
			return name.ToUpper() == "NULL" ? "" : name.Trim('[', ']');
		}

		public int ExecuteNonQuery()
		{
			Match password = PasswordStatement.Match(CommandText);
			if (password.Success)
			{
				Connection.ChangePassword(Unquote(password.Groups[1].Value), Unquote(password.Groups[2].Value));
				return 0;
			}
			using (SqliteCommand command = Prepare()) return command.ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand command = Prepare()) return command.ExecuteScalar();
		}

		/// <summary>
		/// COUNTER, Jet's autonumber, becomes SQLite's INTEGER key; each @name becomes ?.
		/// </summary>
		internal SqliteCommand Prepare()
		{
			string sql = SqliteStandIn.Replace(SqliteStandIn.Top(CommandText), @"@\w+|\bCOUNTER\b",
				m => m.Value.StartsWith("@") ? "?" : "INTEGER");
			SqliteCommand command = new SqliteCommand(sql, Connection.Sqlite);
			foreach (OleDbParameter parameter in Parameters)
				SqliteStandIn.Bind(command, null, parameter.Value);
			return command;
		}
	}

	public class OleDbDataAdapter
	{
		OleDbCommand Command;

		public OleDbDataAdapter(OleDbCommand command)
		{
			Command = command;
		}

		public OleDbDataAdapter(string sql, OleDbConnection connection) : this(new OleDbCommand(sql, connection)) {}

		public int Fill(DataSet dataSet)
		{
			return SqliteStandIn.Fill(Command.Prepare(), dataSet, null);
		}

		public int Fill(DataTable dataTable)
		{
			return SqliteStandIn.Fill(Command.Prepare(), null, dataTable);
		}
	}
}

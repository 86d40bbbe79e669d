/*
 * Stands in for SQL Server (System.Data.SqlClient), which does not run here. Only this machine's
 * names are served (localhost, ., (local), 127.0.0.1, each with an optional \instance); any other
 * server fails to open as an unreachable one does. A database is a SQLite file, opened through
 * Mono.Data.Sqlite, in the folder named by SYDENO_SQLSERVER_DATA or else SydeNo/SQLServer under
 * the user's application data; a database name is served as soon as it is used. Only the T-SQL
 * that SQLite lacks is translated: SELECT TOP n, IDENTITY(1,1), SELECT @@IDENTITY after an insert
 * in the same batch, CREATE DATABASE, DROP DATABASE and USE.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
	public class SqlConnection : IDisposable
	{
		public string ConnectionString;
		internal SqliteConnection Sqlite;

		public SqlConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		internal static string Folder
		{
			get
			{
				return Environment.GetEnvironmentVariable("SYDENO_SQLSERVER_DATA") ?? Path.Combine(Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SydeNo"), "SQLServer");
			}
		}

		/// <summary>
		/// Database names do not depend on case, as in SQL Server.
		/// </summary>
		internal static string FileOf(string database)
		{
			return Path.Combine(Folder, database.ToLowerInvariant() + ".sqlite");
		}

		public void Open()
		{
			string server = (SqliteStandIn.Get(ConnectionString, "Server", "Data Source", "Address") ?? "").Split('\\')[0].Trim().ToLowerInvariant();
			if (Array.IndexOf(new string[] { "localhost", ".", "(local)", "127.0.0.1" }, server) < 0)
				throw new Exception("A network-related or instance-specific error occurred while establishing a connection to SQL Server. "
					+ "The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured to allow remote connections.");
			Use(SqliteStandIn.Get(ConnectionString, "Database", "Initial Catalog") ?? "master");
		}

		internal void Use(string database)
		{
			Close();
			Directory.CreateDirectory(Folder);
			Sqlite = SqliteStandIn.Open(FileOf(database));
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

	public class SqlParameter
	{
		public string ParameterName;
		public object Value;
	}

	public class SqlParameterCollection : List<SqlParameter>
	{
		public SqlParameter Add(string name, SqlDbType type)
		{
			SqlParameter parameter = new SqlParameter();
			parameter.ParameterName = name;
			Add(parameter);
			return parameter;
		}
	}

	public class SqlCommand
	{
		public string CommandText;
		public SqlConnection Connection;
		public CommandType CommandType = CommandType.Text;
		public SqlParameterCollection Parameters = new SqlParameterCollection();

		public SqlCommand() {}

		public SqlCommand(string sql, SqlConnection connection)
		{
			CommandText = sql;
			Connection = connection;
		}

		static Regex DatabaseStatement = new Regex(@"^\s*(CREATE\s+DATABASE|DROP\s+DATABASE|USE)\s+\[?([^\]\s;]+)\]?\s*;?\s*$", RegexOptions.IgnoreCase);

		public int ExecuteNonQuery()
		{
			Match statement = DatabaseStatement.Match(CommandText);
			if (!statement.Success)
				using (SqliteCommand command = Prepare()) return command.ExecuteNonQuery();

			string name = statement.Groups[2].Value, file = SqlConnection.FileOf(name);
			switch (statement.Groups[1].Value.ToUpper()[0])
			{
				case 'U':
					Connection.Use(name);
					break;
				case 'C':
					if (!File.Exists(file)) SqliteConnection.CreateFile(file);
					break;
				default:
					if (!File.Exists(file))
						throw new Exception("Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
					// Its tables go and the file stays, so connections still open on it find it
					// empty, as they would find a database dropped and made again.
					using (SqliteConnection dropped = SqliteStandIn.Open(file))
					{
						DataTable tables = new DataTable();
						new SqliteDataAdapter("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%'", dropped).Fill(tables);
						foreach (DataRow table in tables.Rows)
							new SqliteCommand("DROP TABLE [" + table[0] + "]", dropped).ExecuteNonQuery();
					}
					break;
			}
			return -1;
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand command = Prepare()) return command.ExecuteScalar();
		}

		internal SqliteCommand Prepare()
		{
			string sql = SqliteStandIn.Replace(SqliteStandIn.Top(CommandText), @"\b(?:big)?int\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)|\s+SELECT\s+@@IDENTITY\b",
				m => m.Value.Contains("@@") ? "; SELECT last_insert_rowid()" : "INTEGER");
			SqliteCommand command = new SqliteCommand(sql, Connection.Sqlite);
			foreach (SqlParameter parameter in Parameters)
				SqliteStandIn.Bind(command, parameter.ParameterName, parameter.Value);
			return command;
		}
	}

	public class SqlDataAdapter
	{
		SqlCommand Command;

		public SqlDataAdapter(string sql, SqlConnection connection)
		{
			Command = new SqlCommand(sql, connection);
		}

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

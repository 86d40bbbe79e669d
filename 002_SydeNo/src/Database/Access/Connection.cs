/*
 * Implements the Access back end over OLE DB. Most statements run on one shared static
 * OleDbConnection, which is opened lazily after the database file and its schema have been created
 * if missing. Scripts and table probes open their own short-lived connections instead. Errors are
 * logged and swallowed, so callers see null, an empty DataSet or a returned message rather than an
 * exception. ChangePassword and Delete close the shared connection, and the next use of
 * CurrentInstance opens a new one.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace SydeNo.Database.Access
{
	/// <summary>
	/// This class is used to deal with operation link to an Access database.
	/// </summary>    
	public class Connection : ConnectionBase
	{
		/// <summary>
		/// There is only one connection instance always works.
		/// </summary>
		public static OleDbConnection CurrentInstance
		{
			get 
			{
				// On first use, the file and its tables are created if absent before the
				// connection opens. If any step fails, the error is logged and null is returned,
				// and the next read tries again.
				if (_Connection == null)
				{
					try
					{
						Connection NewInstance = new Connection();
						NewInstance.Create();
						OleDbConnection connection = new OleDbConnection (NewInstance.ConnectionString);
						connection.Open();
						_Connection = connection;
					}
					catch (Exception ex)
					{
						Log.Add ("Error: Failed to create a database connection. \n{0}", ex);
					}
				}
				return _Connection;
			}
			set
			{
				_Connection = value;
			}
		}
		private static OleDbConnection _Connection = null;

		#region Abstract Methods
		/// <summary>
		/// Create database, and all other tables, views, SPs
		/// </summary>
		public override void Create()
		{
			try
			{
				if (! Exists()) Create(this.DataSource);
				if (!DoesTableExist("MESSAGE"))
				{
					string Script = Resource.AccessCreate;
					ExecuteScript(Script);
				}

			}
			catch (System.Exception ex)
			{
				Log.Add(ex, "Creating database");
			}
		}

		/// <summary>
		/// Change Password of some DB file.
		/// </summary>
		/// <param name="theOldPassword">The old passowrd</param>
		/// <param name="theNewPassword">The new passowrd </param>
		public static void ChangePassword (string theOldPassword, string theNewPassword)
		{
			// A bracketed Jet name cannot hold a closing bracket.
			if (HasClosingBracket(theOldPassword) || HasClosingBracket(theNewPassword))
			{
				Log.Add("Error: A database password cannot contain the character ']'.");
				return;
			}

			// Jet changes a password only over an exclusive connection, so the shared one is
			// closed and replaced with a Share Exclusive one before the statement runs.
			// Instance.Execute reaches that connection through CurrentInstance when the setting
			// selects Access.
			CloseConnection();
			// Create a new exclusive connection and open it.
			Connection AccessInstance = new Connection();

			OleDbConnection exclusive = new
				OleDbConnection(AccessInstance.ConnectionString + ";Mode=Share Exclusive;");

			exclusive.Open();
			CurrentInstance = exclusive;

			// Change the password
			ConnectionBase.Instance.Execute("ALTER DATABASE PASSWORD [" + theNewPassword + "] [" + theOldPassword + "]");

			// Closing here leaves CurrentInstance null, so the next use reopens with the ordinary
			// connection string.
			CloseConnection();
		}


        private static bool HasClosingBracket(string theValue)
        {
            return theValue != null && theValue.IndexOf(']') >= 0;
        }

        private static void CloseConnection()
        {
            try
            {
                // Reading CurrentInstance while it is null opens a new connection, creating the
                // database if needed, before it is closed again. Failures are logged.
                CurrentInstance.Close();
                CurrentInstance.Dispose();
                CurrentInstance = null;
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }
		}
		public override void Close()
		{
            CloseConnection();
 		}
		/// <summary>
		/// Execute some SQL. No return value expected.
		/// </summary>
		/// <param name="SQL"></param>
		public override void Execute (string SQL)
		{
			try
			{
				// Runs on the shared connection. A failure, including a null connection, is logged
				// with the SQL and not rethrown.
				OleDbCommand command = new OleDbCommand(SQL, CurrentInstance);
				command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Log.Add (SQL, ex);
			}
		}	
	
		/// <summary>
		/// Executing some SQL. One comlumn's data will be returned.
		/// </summary>
		/// <param name="SQL"></param>
		/// <returns></returns>
		public override object ExecuteScalar(string SQL)
		{
			object result = null;
			try
			{
				OleDbCommand command = new OleDbCommand(SQL, CurrentInstance);
				// Returns null when the command fails; otherwise it returns whatever the provider
				// gives, such as DBNull for an aggregate over no rows.
				result = command.ExecuteScalar();
			}
			catch (Exception ex)
			{
				Log.Add (SQL, ex);
			}
			return result;
		}	
	
		/// <summary>
		/// Execute SQL scripts. SQL script may include many SQL statements, usually SQL statements
		/// sperate by "GO". The method will split the script by "GO" and execute each of them one by one.
		/// </summary>
		/// <param name="SQL"></param>
		public override string ExecuteScript (string theScriptIncludeGO) 
		{
			// need a OleDbConnection object, because the Current connection not allow batch operation
			string parentExceptionMessage = "";
			OleDbConnection connection = null;
			try
			{
				connection = new OleDbConnection(this.ConnectionString);
				connection.Open();
				// Multiline makes '^' match at every line start, so the script is cut at each line
				// beginning with GO in any letter case, and the GO text is dropped. For "A\nGO\nB"
				// the pieces are "A\n" and "\nB".
				System.Text.RegularExpressions.Regex regex = 
					new System.Text.RegularExpressions.Regex("^GO", 
					System.Text.RegularExpressions.RegexOptions.IgnoreCase
					|System.Text.RegularExpressions.RegexOptions.Multiline);
				//the GO must at the beginning of the line and without blanks
				string[] SqlArray = regex.Split(theScriptIncludeGO);
				OleDbCommand cmd = new OleDbCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.Text;
				foreach (string one in SqlArray)
				{
					// Empty or blank pieces, such as the one before a leading GO or after a last GO,
					// are skipped. A failing piece is logged and appended to the returned text as
					// its message and SQL, and the later pieces still run.
					if (one.Trim().Length >0){
						cmd.CommandText = one;
						try
						{
							cmd.ExecuteNonQuery();
						}
						catch (Exception e)
						{
							parentExceptionMessage += 
								String.Format("Error message: {1}\r\n [SQL]: {0}\r\n",one,e.Message);
							Log.Add(e);
							Log.Add("TSQL: " + one);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Add (ex);
			}
			finally
			{
				if (connection != null)
					connection.Close();
			}
			return parentExceptionMessage;
		}

		/// <summary>
		/// Query the database through the current connection
		/// </summary>
		/// <param name="SQL"></param>
		/// <returns></returns>
		public override DataSet Query (string SQL)
		{
			DataSet ds = new DataSet();
			try
			{
				// Fills from the shared connection. On failure the error is logged and the DataSet
				// comes back empty or partly filled.
				OleDbCommand command = new OleDbCommand(SQL, CurrentInstance);
				OleDbDataAdapter adapter = new OleDbDataAdapter (command);
				adapter.Fill(ds);
			}
			catch (Exception ex)
			{
				Log.Add (SQL, ex);
			}
			return ds;
		}		

		/// <summary>
		/// Create accessdb file
		/// </summary>
		/// <param name="theDatabaseName">
		/// Database Name
		/// </param>
		public void Create (string theDatabaseName)
		{
			try
			{
				ADOX.CatalogClass cat = new ADOX.CatalogClass();
				cat.Create( "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + theDatabaseName +";Jet OLEDB:Engine Type=5;");
			}
			catch(System.Exception ex)
			{
				Log.Add (theDatabaseName, ex);
			}
		}
		/// <summary>
		/// Check accessdb file 
		/// </summary>
		public override Boolean Exists()
		{
			// Tests only that the file named by the Data Source section exists.
			return File.Exists(this.DataSource);
		}
		/// <summary>
		/// Delete current access db file,
		/// </summary>
		public override void Delete()
		{
			try 
			{
				try
				{
					// Errors while closing are ignored so that the file delete is still attempted.
					// Afterwards Create builds a new file with the schema.
					CurrentInstance.Close();
					CurrentInstance.Dispose();
					CurrentInstance = null;
					GC.Collect();
				}
				catch {}
				File.Delete(this.DataSource);
				Create();
			}
			catch (Exception ex)
			{
				Log.Add(ex);
			}
		}

		/// <summary>
		/// Use a meta data method to check Table exists
		/// </summary>
		/// <param name="theTableName">
		/// Table Name
		/// </param>
		/// <returns>
		/// If Exist: true
		/// else: false
		/// </returns>
		public Boolean DoesTableExist(string theTableName)
		{
			try
			{
				// Any failure of the probe query on a fresh connection, such as a missing table,
				// counts as absent. The name is bracketed so it may hold spaces.
				string Sql = "select top 1 * from [" + theTableName + "]";
				try 
				{
					// using adapter will open a new connection every time
					DataTable Result=new DataTable("QueryResult");
					using (OleDbConnection Conn = new OleDbConnection(ConnectionString))
					{
						Conn.Open();
						OleDbDataAdapter Da=new OleDbDataAdapter(Sql,Conn);
						Da.Fill(Result);
						Conn.Close();
					}
				}
				catch(System.Exception)
				{
					return false;
				}
				return true;
			}
			catch (System.Exception ex)
			{
				Log.Add(ex);
				return false;
			}
		}

		public override void Update()
		{
			System.Version Current = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			string VersionName = Current.Major.ToString() + "_" + Current.Minor.ToString();
			if ( VersionName != "3_9") return;
			
            //new tables in version 3.8
            if (!DoesTableExist("JOBITEMS"))
            {
                string Script = Resource.AccessUpdate3_8;
                ExecuteScript(Script);
            }

		}


		#endregion
	}


}

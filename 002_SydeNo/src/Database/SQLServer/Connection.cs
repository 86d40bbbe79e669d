/*
 * Gives SQL Server access through one static SqlConnection, opened on first use of CurrentInstance
 * after making sure the EMAIL table exists and running the creation scripts if it does not. Query,
 * ExecuteScalar and Execute run plain T-SQL text on that shared connection. They log failures
 * instead of throwing, and return an empty DataSet or null. ExecuteScript and DoesTableExist open
 * their own connections from ConnectionString, so they work before the shared one exists. Static
 * helpers double single quotes and clamp dates to the SQL Server range.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;

namespace SydeNo.Database.SQLServer
{
    public class Connection : ConnectionBase
    {
        private static SqlConnection _Connection = null;
        public static SqlConnection CurrentInstance
        {
            get
            {
                // On failure the error is logged and null is returned; _Connection stays null, so
                // the next access tries again.
                if (_Connection == null)
                {
                    try
                    {
                        Connection conn = new Connection();

                        // if there is no table in the database, create one
                        if (!conn.DoesTableExist("EMAIL"))
                            conn.Create();

                        SqlConnection connection = new SqlConnection(conn.ConnectionString);
                        connection.Open();
                        _Connection = connection;
                    }
                    catch (Exception ex)
                    {
                        Log.Add("Error: Failed to create a database connection. \n{0}", ex);
                    }
                }

                return _Connection;
            }
            set
            {
                // Replaces the shared connection for every later caller.
                _Connection = value;
            }
        }

        public override DataSet Query(string theSQL)
        {
            DataSet dataset = new DataSet();
            try
            {
                SqlDataAdapter myDataAdapter = new SqlDataAdapter(theSQL, CurrentInstance);
                // Fill opens and closes the connection itself only if it finds it closed; the
                // shared one is normally already open.
                myDataAdapter.Fill(dataset);
            }
            catch (Exception ex)
            {
                Log.Add(ex);
                Log.Add("TSQL: " + theSQL);
            }

            // On error the DataSet is empty, which callers cannot tell apart from a query that
            // returned no rows.
            return dataset;
        }

        public override object ExecuteScalar(string theSQL)
        {
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = CurrentInstance;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = theSQL;
                return sqlCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                Log.Add(ex);
                Log.Add("TSQL: " + theSQL);
                // ExecuteScalar also gives null for an empty result, so callers cannot tell that
                // apart from a failure.
                return null;
            }
        }

        public override void Execute(string theSQL)
        {
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = CurrentInstance;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = theSQL;

                sqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Log.Add(ex);
                Log.Add("TSQL: " + theSQL);
            }
        }

        public override bool Exists()
        {
            return DoesTableExist("EMAIL");
        }

        public override string ExecuteScript(string theScriptIncludeGO)
        {
            string errorMsg = "";
            

            SqlConnection conn = null;

            try
            {
                conn = new SqlConnection(this.ConnectionString);
                conn.Open();

                // Splits at GO found at the start of any line, in any case, and drops the GO
                // itself. Example: "CREATE ...\nGO\nINSERT ..." becomes "CREATE ...\n" and
                // "\nINSERT ...".
                Regex r = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                string[] arryOfSQL = r.Split(theScriptIncludeGO);

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = conn;
                sqlCommand.CommandType = CommandType.Text;

                foreach (string sql in arryOfSQL)
                {
                    // Empty pieces, such as the one before a leading GO, are skipped. Every other
                    // batch runs on its own, and a failing batch is recorded while the rest still
                    // run.
                    if (sql.Length > 0)
                    {

                        sqlCommand.CommandText = sql;
                        try
                        {
                            sqlCommand.ExecuteNonQuery();
                        }
                        catch (Exception ex1)
                        {
                            // Each entry gives the error first and the SQL after it; an empty
                            // return means every batch succeeded.
                            errorMsg += string.Format("Error message: {1}\r\n [SQL]: {0}\r\n", sql, ex1.Message);
                            Log.Add(ex1);
                            Log.Add("TSQL: " + sql);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Add(ex);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }

            return errorMsg;
        }

        public bool DoesTableExist(string theTableName)
        {
            try
            {
                // Brackets quote the name and any ] is doubled, so a name containing ] still stays
                // one identifier.
                string sSQLCommand = "select top 1 * from [" + theTableName.Replace("]", "]]") + "]";

                try
                {
                    DataTable tmp = new DataTable("QueryResult");
                    using (SqlConnection conn = new SqlConnection(this.ConnectionString))
                    {
                        conn.Open();
                        SqlDataAdapter da = new SqlDataAdapter(sSQLCommand, conn);
                        da.Fill(tmp);
                        conn.Close();
                    }
                    // A successful query counts as the table existing, even when the table is
                    // empty.
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }

            return false;
        }

        public static string ProcessSingleQuote(string theQueryStringMayIncludeSingleQuote)
        {
            // Example: O'Brien becomes O''Brien, ready to sit inside a T-SQL string literal.
            return theQueryStringMayIncludeSingleQuote.Replace("'", "''");
        }

        public override void Create()
        {
            // The creation script runs before the populate script; the error text ExecuteScript
            // returns is not checked here.
            string script = SydeNo.Resource.MCSQLServerc;
            this.ExecuteScript(script);

            script = SydeNo.Resource.MSQLServerPopulate;
            this.ExecuteScript(script);
        }

        public override void Delete()
        {
            string script = SydeNo.Resource.MCSQLServerDrop;
            this.ExecuteScript(script);
        }

        public override void Update()
        {
        }

        public override void Close()
        {
            // _Connection keeps the closed object afterwards, so CurrentInstance hands it back
            // closed rather than opening a new one.
            CurrentInstance.Close();
        }


        public static DateTime TransferMaxAndMinDate(DateTime theDate)
        {
            DateTime d = theDate;
            // Clamps to the SqlDateTime range. Example: DateTime.MinValue comes back as
            // SqlDateTime.MinValue.Value, and dates already in range are returned unchanged.
            if (d < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                d = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                return d;
            }

            if (d > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
            {
                d = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
                return d;
            }

            return theDate;
        }
    }
}

/*
 * Chooses the database back end from two static settings and offers one API over it. Instance
 * reads SettingCurrentDatabaseType on every call and returns a new Access or SQL Server connection
 * object, or this base class, whose operations mostly throw. Each new object copies
 * SettingDatabaseConnectionString when it is constructed, so both settings must be assigned before
 * any connection object is made. Initialize creates the database when it is missing and updates it
 * otherwise.
 */
using System;
using System.Data;
using System.Data.SqlTypes;

namespace SydeNo.Database
{
	/// <summary>
	/// Summary description for Connection.
	/// </summary>
	public class ConnectionBase
	{
		/// <summary>
		/// The Current Database type 
		/// </summary>
		public static DatabaseType SettingCurrentDatabaseType;
		/// <summary>
		/// The Database Connection String.
		/// </summary>
		public static string SettingDatabaseConnectionString;
		
		/// <summary>
		/// Returns a connection for the current database type.
		/// </summary>
		public static ConnectionBase Instance
		{
			get
			{
				// Every read builds a fresh object. Any DatabaseType other than Access or
				// SQLServer yields the base class, on which Execute, ExecuteScalar, Create,
				// Update, Delete and Close throw, while Query returns an empty DataSet.
				if (SettingCurrentDatabaseType == DatabaseType.Access) 
					return new Access.Connection();
				else if (SettingCurrentDatabaseType == DatabaseType.SQLServer)
					return new SQLServer.Connection();
				else
					return new ConnectionBase();
			}
		}

		/// <summary>
		/// Subclasses maybe have their own member variable to store ConnectionString.
		/// </summary>
		string _ConnectionString = SettingDatabaseConnectionString;
		/// <summary>
		/// Backed by a copy of the static setting taken at construction. Assigning here changes
		/// only this object, and a later change to the setting does not reach it.
		/// </summary>
		public string ConnectionString
		{
			get { return _ConnectionString; }
			set	{ _ConnectionString = value; }
		}
		/// <summary>
		/// Execute some SQL. No return value expected.
		/// </summary>
		/// <param name="SQL"></param>
		public virtual void Execute (string SQL)
		{
			throw (new Exception("Not implement"));
		}	
		/// <summary>
		/// Execute some SQL scripts. No return value expected.
		/// </summary>
		/// <param name="SQL"></param>
		public virtual string ExecuteScript (string SQL)
		{
			throw (new Exception("Not implement"));
		}			
		/// <summary>
		/// Executing some SQL. A DataSet will be returned.
		/// </summary>
		/// <param name="SQL"></param>
		/// <returns></returns>
		public virtual System.Data.DataSet Query (string SQL)
		{
			return new System.Data.DataSet();
		}	
		/// <summary>
		/// Executing some SQL. One comlumn's data will be returned.
		/// </summary>
		/// <param name="SQL"></param>
		/// <returns></returns>
		public virtual object ExecuteScalar (string SQL)
		{
			throw (new Exception("Not implement"));
		}	

		/// <summary>
		/// Check whether the Database (file) exists. 
		/// </summary>
		public virtual Boolean Exists()
		{
			// Just return true;
			return true;
		}
		/// <summary>
		/// Delete the database. If it is a accessDB, then simply delete the .mdb
		/// file, else, we may using SQL."Drop Database"
		/// </summary>
		public virtual void Delete()
		{
			throw (new Exception("Not implement"));
		}

		/// <summary>
		/// Create database, and all other tables, views, SPs
		/// </summary>
		public virtual void Create()
		{
			throw (new Exception("Not implement"));
		}
		/// <summary>
		/// If the database is old, then need a update
		/// </summary>
		public virtual void Update()
		{
			throw (new Exception("Not implement"));
		}
		/// <summary>
		/// We should close the connection after used it, but it is up to individual
		/// to invoke the Close. 
		/// </summary>
		public virtual void Close()
		{
			throw (new Exception("Not implement"));
		}


		/// <summary>
		/// Return the Data Source attribute of the connection string
		/// </summary>
		public string DataSource
		{
			get 
			{
				return GetSectionValue("Data Source");				
			}
		}
		/// <summary>
		/// Generic method to retrieve value of a section of connection string
		/// </summary>
		/// <param name="SectionName">Section Name, Ex: Data Source, Initial Catalog</param>
		/// <returns>Value of the section</returns>
		public string GetSectionValue(string SectionName)
		{
			// Splits on ';' and then each segment on '='. Names are trimmed and compared
			// case-insensitively, so for "Data Source=c:\x.mdb;Persist Security Info=False" and
			// "data source" it returns "c:\x.mdb". The scan stops at the first segment that does
			// not split into exactly two parts, such as an empty segment or a value holding '=',
			// and returns null when no earlier segment matched.
			string[] Strings = ConnectionString.Split(";".ToCharArray());
			SectionName = SectionName.ToLower();
			foreach (string Str in Strings)
			{
				string[] one = Str.Split("=".ToCharArray());
				if (one.Length != 2) break;
				if (one[0].ToLower().Trim() == SectionName) 
					return one[1].Trim();
			}
			return null;
		}

		/// <summary>
		/// Initialize the database.
		/// </summary>
		public static void Initialize()
		{
			try
			{
				// Instance is read separately for each call, so Exists and Create or Update run on
				// different objects that share only the static settings. Any failure is logged and
				// not rethrown.
				if (! Instance.Exists()) 
					Instance.Create();
				else
					Instance.Update();
			}
			catch (System.Exception ex)
			{
				Log.Add (ex);
			}
		}

	}
}

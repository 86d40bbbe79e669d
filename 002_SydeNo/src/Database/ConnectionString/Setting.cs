/*
 * Splits a connection string into server, database, user and password fields and rebuilds it in
 * one of three forms: SQL Server login, Windows integrated security, or a Jet OLE DB file. Test
 * opens a connection with the rebuilt string and returns an empty string on success or the
 * exception message on failure. The string constructors fill list, and Parse then reads values
 * from it.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace SydeNo.Database.ConnectionString
{
	public class Base
	{
		public string  DatabaseName;
		public string ServerName;
		public string UserId;
		public string Password ;
		
		
		protected string[] list;

		/// <summary>
		/// Keys match case-insensitively after trimming, and the first match wins. Scanning stops
		/// at the first section that lacks exactly one equals sign, so keys after it read as null.
		/// With list from "Server=s;Database=d", asking for "database" returns "d".
		/// </summary>
		protected string GetSectionValue(string SectionName)
		{
			SectionName = SectionName.ToLower();
			for (int i=0; i<list.Length;i++)
			{
				string con = list[i];
				string[] pair = con.Split("=".ToCharArray());
			    if (pair.Length != 2) break;
				if (pair[0].ToLower().Trim() == SectionName)	return pair[1].Trim();	
			}
			return null;
		}

     
		public string Test()
		{
			try
			{
				System.Data.SqlClient.SqlConnection conn = new SqlConnection(this.ToString());
				conn.Open();
				conn.Close();
				return "";
			}
			catch (Exception ex)
			{		
				
				return ex.Message;
			}
		}

	
	}

	public class SQLAuthentication : Base			
	{
		public bool Is2005 = false;
		public SQLAuthentication() {}  
		public SQLAuthentication(string theConnectionString)
		{
			// Blank or placeholder text leaves list and every field null.
			if (theConnectionString == "" || theConnectionString == "Please setup database") return;
			list = theConnectionString.Split(";".ToCharArray());
			this.Parse(theConnectionString);
		}

		/// <summary>
		/// Reads list, not its argument, so the string constructor must have set list first.
		/// </summary>
		public void Parse(string theConnectionString)
		{					
			ServerName = GetSectionValue("server");
			DatabaseName = GetSectionValue("database");
			UserId = GetSectionValue("uid");
			if (UserId==null) UserId = GetSectionValue("user");
			Password = GetSectionValue("pwd"); 
			if (Password == null) Password = GetSectionValue("Password"); 
		}

		public override string ToString()
		{
			string value = "Server=" + ServerName;
			value = value + ";Database=" + DatabaseName;
			value = value + ";User=" + UserId;
			value = value + ";Password=" + Password;
			// When set, adds MultipleActiveResultSets=True. Without it, the values s, d, u and p
			// give Server=s;Database=d;User=u;Password=p.
			if (Is2005) value+= ";MultipleActiveResultSets=True";
			return value;
		}
	}	

	public class WindowsAuthentication : Base
	{
		public WindowsAuthentication() {}  

		public WindowsAuthentication(string theConnectionString)
		{
			list = theConnectionString.Split(";".ToCharArray());
			this.Parse(theConnectionString);
		}
        
		public void Parse(string theConnectionString)
		{					
			ServerName = GetSectionValue("Data Source");
			DatabaseName = GetSectionValue("Initial Catalog");
		}

		public override string ToString()
		{
			string value = "Data Source=" + ServerName;
			value = value + ";Initial Catalog=" + DatabaseName;
            value += ";Integrated Security=True";
			return value;
		}
	}

	public class Access : Base
	{
		public string Provider = "Microsoft.Jet.OLEDB.4.0";

		public Access() {}  
		public Access(string theConnectionString)
		{
			if (theConnectionString == "" || theConnectionString == "Please setup database") return;
			list = theConnectionString.Split(";".ToCharArray());
			this.Parse(theConnectionString);
		}

		public void Parse(string theConnectionString)
		{					
			DatabaseName = GetSectionValue("Data Source");
			UserId = GetSectionValue("Uid");
			if (UserId == null ) UserId = GetSectionValue("user"); 
			Password = GetSectionValue("Pwd"); 
			if (Password == null) Password = GetSectionValue("Password"); 
		}

		/// <summary>
		/// Declared without override, so a call through a Base reference runs the SqlConnection
		/// test instead of this OLE DB one.
		/// </summary>
		public string Test()
		{
			try
			{
				OleDbConnection conn = new OleDbConnection(this.ToString());
				conn.Open();
				conn.Close();
				return ""; 
			}
			catch (Exception ex)
			{					
				return ex.Message;
			}
		}

		public override string ToString()
		{
			string value = "Provider=" + Provider;
			value = value + ";Data Source=" + DatabaseName;
			// The user and password parts are left out when null.
			if (UserId != null) value = value + ";Uid=" + UserId;
			if (Password!=null) value = value + ";Pwd=" + Password ;
			return value ;
		}
	}
}

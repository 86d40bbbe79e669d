/*
 * Wraps one Notes session and the NSF databases opened in it. Both the session and the path-keyed
 * database dictionary are static, so every Connection object shares them. Start must run before
 * Add, Create, GetItemByID or GetobjectBy, and Logoff clears both. Documents are looked up by
 * universal ID across all registered databases, and the static helpers read a field's first value
 * as a string or a date.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using Domino;


namespace SydeNo.Messages.Lotus
{
	/// <summary>
	/// Connection is not oject, just a collection of them.
	/// </summary>
	public class Connection
	{
		public static bool LotusIsReady = false;

		#region Variables
		private static NotesSession Current;
		private static Dictionary<string, NotesDatabase> NSFList = new Dictionary<string, NotesDatabase>();
		/// <summary>
		/// NSF template name.
		/// </summary>
		private string TemplateName = "n7.nsf";

		/// <summary>
		/// Set from the session's ConvertMime in Start.
		/// </summary>
		private bool mimeSetting = true;
		#endregion

		#region Methods
		/// <summary>
		/// Test against Lotus installation,
		/// </summary>
		/// <param name="applicationFolderPath">If this is a web application, then may need to find the
		/// right folder by this parameter</param>
		/// <returns></returns>
		public static bool Verify(String applicationFolderPath)
		{
			try
			{
				Connection conn = new Connection ();
				// Verify logs off at the end, so the shared session is null afterwards and later
				// work must call Start again. LotusIsReady is set only when every step succeeds,
				// and nothing here resets it to false.
				conn.Start();
				Log.Add( "Lotus Notes: " + Current.NotesVersion);
				Log.Add( "Lotus Notes MIME: " + Current.ConvertMime);
				conn.Logoff();
				LotusIsReady = true ; 
				conn = null;
			}
			catch (System.Exception ex)
			{
				Log.Add( "Error while checking Lotus", ex);
			}
			return 	LotusIsReady;
		}
		/// <summary>
		/// Start Lotus Notes
		/// </summary>
		public void Start()
		{
			// Start does nothing while a session exists, so any number of Connection objects share
			// the first one.
			if (Current != null) return;
			Current = new NotesSession();
			Current.Initialize("NOTES_PASSWORD_PLACEHOLDER");
			mimeSetting = Current.ConvertMime;
		}
		/// <summary>
		/// Logout Notes
		/// </summary>
		public void Logoff()
		{
			if (Current == null) return;
			// The dictionary is cleared before the session reference is dropped and a collection
			// is forced.
			this.RemoveAll();
			Current = null;
			GC.Collect();
		}

		/// <summary>
		/// Add nsf into nsf dictionary, return the NotesDatabase instance
		/// </summary>
		/// <param name="theNSFFileFullName"></param>
		/// <returns></returns>
		public NotesDatabase Add (string theNSFFileFullName)
		{
			// A missing file yields null rather than an exception, but an open that returns no
			// database throws. Dictionary.Add throws ArgumentException if the same path is already
			// registered, so each path can be added once until Remove or RemoveAll.
			if (!File.Exists(theNSFFileFullName)) return null;

			NotesDatabase newNsf = Current.GetDatabase("", theNSFFileFullName ,false); 
			if (newNsf == null) 
				throw new Exception ("Unable to open NSF file: "+ theNSFFileFullName);
			if (!newNsf.IsOpen)
				newNsf.Open();
			
			NSFList.Add(theNSFFileFullName,newNsf);
			return newNsf;
		}
		public NotesDatabase Create(string theNSFFileFullName)
		{
			string Path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			
			// The template is loaded from the folder that holds this assembly, and the new
			// database is registered under its path just like one opened by Add.
			NotesDatabase n7Nsf = Current.GetDatabase(
				"", 
				System.IO.Path.Combine( Path , TemplateName),
				false);
			
			NotesDatabase newNsf = n7Nsf.CreateFromTemplate (
				"", 
				theNSFFileFullName,
				false ,
				4);
			
			n7Nsf = null;

			NSFList.Add(theNSFFileFullName,newNsf);
			return newNsf;
		}

		/// <summary>
		/// remove one nsf from dictionary by a filename
		/// </summary>
		/// <param name="filename"></param>
		public void Remove (string filename)
		{
			NotesDatabase nsf;
			// Unknown names are ignored. The NotesDatabase is only dropped from the dictionary;
			// this method does not close it.
			if (NSFList.TryGetValue(filename,out nsf))
			{
				NSFList.Remove(filename);
			}
		}

		/// <summary>
		/// Remove all NSF object.
		/// </summary>
		public void RemoveAll ()
		{
			// Iterates over a copy because removing from a Dictionary while enumerating it throws
			// InvalidOperationException.
			Dictionary<string, NotesDatabase> OldList = new Dictionary<string, NotesDatabase>(NSFList);
			foreach (KeyValuePair<string, NotesDatabase> pair in OldList)
			{
				try
				{
					NSFList.Remove(pair.Key);
				}
				catch (System.Exception ex)
				{
					Log.Add(ex);
				}
			}
			
		}

		/// <summary>
		/// Search the universalID in all NSFs.
		/// SO, if there are two nsfs attatched, then could cause 
		/// some performance issue. 
		/// 
		/// BUT, if we make changes on the Constructor,
		/// and change all upper layer method to accept a NSF instance, 
		/// then we have chance to deal with this issue
		/// </summary>
		/// <param name="universalID"></param>
		/// <returns></returns>
		public NotesDocument GetItemByID (string universalID)
		{
			// Returns the first match found across the registered databases. A database that
			// throws is logged and the search goes on; null means no database held the ID.
			foreach (KeyValuePair<string, NotesDatabase> pair in NSFList)
			{
				try
				{
					NotesDocument item = pair.Value.GetDocumentByUNID(universalID);
					if (item != null )
					{
						Log.Add("Found " + universalID 	+ " in " + pair.Value.FilePath);
						return item;
					}
				}
				catch (System.Exception ex)
				{
					Log.Add(ex);
				}
			}
			return null;
		}

		/// <summary>
		/// Some methods need a @formula, 
		/// Lotus Notes formula Simple Form, 
		/// Can only return a simple value, object or array, so the client would cast return value into the type it wanted
		/// </summary>
		/// <param name="formula">@formula string</param>
		/// <param name="doc">Lotus Doc Object</param>
		/// <returns>an object, maybe array or other object</returns>
		static public object GetobjectBy (string formula, NotesDocument doc)
		{
			// Uses the shared session, so it throws NullReferenceException when no session has
			// been started.
			return Current.Evaluate(formula,doc);
		}
		/// <summary>
		/// Retrive the Value by field name in a NotesDocument
		/// </summary>
		/// <param name="item"></param>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		static public string GetStringBy (NotesDocument item, string fieldName)
		{
			string theString = "";
			if (item.HasItem(fieldName))
			{
				object theValue = item.GetItemValue (fieldName);
				// Notes returns multi-value items as arrays, and the first element is converted
				// with "" + value, so null becomes "". Any other type, or a missing field, also
				// yields "".
				if (theValue is object[])
				{
					object[] theArray = (object[])theValue;
					if (theArray != null && theArray.Length > 0)
					{
						theString = "" + theArray[0];
					}
				}
				else if (theValue is string)
				{
					theString = (string)theValue; 
				}
			}
			return theString;
		}
		/// <summary>
		/// Retrive the Value by field name in a NotesDocument,
		/// it must a DateTime value in the field.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		static public DateTime GetDateBy (NotesDocument item, string fieldName)
		{
			// DateTime.MinValue stands for a missing field or a value that is not a date,
			// including an empty array.
			DateTime theValue = DateTime.MinValue;
			if (item.HasItem(fieldName))
			{
				object theObject = item.GetItemValue (fieldName);
				if (theObject is object[])
				{
					object[] theArray = (object[])theObject;
					if (theArray != null && theArray.Length > 0 
						&& theArray[0] is System.DateTime)
						theValue = (DateTime)theArray[0];
				}
				else if (theObject is System.DateTime)
				{
					theValue = (DateTime)theObject; 
				}
			}
			return theValue;
		}

		#endregion
	}
}

/*
 * Downloads one web page to a temporary cache file, hashes it, scans it line by line for links,
 * and then records the outcome through the message database. Init does the fetch and the scan.
 * Save runs Init, then turns the resulting status and error text into Waiting, Error, Existed or
 * Finished before writing. Links runs Init lazily on its first read. A static counter shared by
 * every page tracks network failures and is reset after any page is scanned or rejected.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SydeNo.Messages.Web;

namespace SydeNo.Messages
{
	public class WebPage : MessageBase
	{
		private DateTime Start;
		private DateTime End;
		/// <summary>
		/// The first read creates an empty list and runs Init. When the scan succeeds, SearchURL
		/// replaces that list with the found links; otherwise the empty list is returned.
		/// </summary>
		public List<string> Links
		{
			get
			{
				if (_Links == null)
				{	
					_Links = new List<string>();
					Init();
				}
				return _Links; 
			}
		}

        public List<string> ContentHashList = new List<string>();
		private List<string> _Links = null;
		public string CachedFileName = "";
		/// <summary>
		/// Shared by all pages, as the logins of LoginList are, so that the pages after a login
		/// carry its cookie.
		/// </summary>
		static readonly System.Net.CookieContainer LoginCookies = new System.Net.CookieContainer();
		public HttpClient TheWebClient = new HttpClient(LoginCookies);
		/// <summary>
		/// Shared by all pages: IsTempError raises it for timeouts, refused connections and
		/// unresolved names, and Init sets it back to 0.
		/// </summary>
		public static int ConnectionFailNumber = 0;

		public WebPage(string url, string theLogicalPath)
		{
			SourcePath = url;
			LogicalPath = theLogicalPath;
		}

		public WebPage(string url)
		{
			SourcePath = url;
			LogicalPath = url;
		}

		~WebPage()
		{
			if (Status == "Not available") return;
			ContainerCache.Delete(CachedFileName);
		}

		public override void Init()
		{		
			try
			{		
				// Each call deletes the file of the call before and picks a new temp name that
				// keeps the URL's extension.
				ContainerCache.Delete(CachedFileName);
				CachedFileName = Cache.TempFileName() + URL.GetExtension(SourcePath);

				if (BlackKeyWordList.Instance.InList(SourcePath))
				{
					Status="Error";
					ErrorMessage = "Contain black words";	
					ConnectionFailNumber = 0;
					return;
				}

				Start = DateTime.Now;
				TheWebClient.Download(SourcePath, CachedFileName);
				End = DateTime.Now;
				TimeSpan span = End.Subtract(Start);
				if (span.TotalSeconds>20)
				{
					Log.Add(SourcePath + " Seconds:" + span.TotalSeconds.ToString());
				}
				FileSize = new FileInfo(CachedFileName).Length;
				_HashCode = Common.Security.Hash.File(CachedFileName);
                
                // A repeated call on the same instance whose content hash is already listed stops
                // here, so links are not rescanned and the failure counter is not reset.
                if (ContentHashList.Contains(_HashCode)) return;
				else ContentHashList.Add(_HashCode);

				SearchURL();
				ConnectionFailNumber = 0;
			}
			catch(Exception ex)
			{
				Status="Error";
				ErrorMessage = ex.Message;
			}
		}

		/// <summary>
		/// Any of these messages counts as temporary, so Save marks the page Waiting instead of
		/// Error. Only the three network cases raise the shared counter.
		/// </summary>
		private bool IsTempError(string errormessage)
		{
			if (errormessage == "The server committed a protocol violation. Section=ResponseStatusLine") 
				return true;
			else if (errormessage.IndexOf("timed out") >=0)
			{
				ConnectionFailNumber++;
				return true;
			}
			else if (errormessage.IndexOf("An exception occurred during a WebClient request")>=0)
				return true;
			else if (errormessage.IndexOf("Unable to connect to the remote server")>=0)
			{
				ConnectionFailNumber++;
				return true;
			}			
			else if (errormessage.IndexOf("The remote name could not be resolved:")>=0)
			{
				ConnectionFailNumber++;
				return true;
			}
			else return false;
		}

		public override void Save()
		{
			Status = "Finished";
			// Init may overwrite Status with Error, so Finished survives only a clean download.
			Init();
			TimeLastCheck = DateTime.Now;
			if (IsTempError(ErrorMessage))
			{					
				Status = "Waiting";
				Database.Message.Create().UpdateStatusAndHash(this);
				return;
			}
			else if (Status == "Error")
			{
				Database.Message.Create().SaveMeta(this);
				Database.Message.Create().UpdateStatusAndHash(this);
			}
			else if (Database.Message.Found(this))
			{
				Status = "Existed";
				Database.Message.Create().UpdateStatusAndHash(this);
			}
			else 
			{
				Status = "Finished";
				Database.Message.Create().SaveMeta(this);
				Database.Message.Create().UpdateStatusAndHash(this);
			}	
		}
		
		#region Work around
		private string _currentURL="";
		public string CurrentPath
		{
			get
			{
				if (_currentURL == "") _currentURL = URL.GetPathOnly(SourcePath);
				return _currentURL;
			}
		}
		#endregion

		#region Feth all urls in a webpage		

		/// <summary>
		/// Drops invalid URLs and duplicates, keeping links in first-seen order.
		/// </summary>
		private void Add(string url)
		{
			if(!URL.IsValidURL(url)) return;
			if (_Links.Contains(url)) return;			
			_Links.Add(url);
		}

		private void SearchURL()
		{
			if (!File.Exists(CachedFileName)) return;

			_Links = new List<string>();
			StreamReader reader = null;
			try
			{
				reader = new StreamReader(CachedFileName);
				while (!reader.EndOfStream) 
				{
					string line = reader.ReadLine();

					if (line.IndexOf("spamspan")>=0)
						Log.Add("Found: spamspan " + SourcePath);

					List <string> onelinelinks = URL.GetURLsByhttp(line);
					foreach(string url in onelinelinks) {Add(url);}

					// Relative hrefs are resolved against CurrentPath, which is the path part of
					// the page URL, cached on first use.
					onelinelinks = URL.GetURLsByhref(line, CurrentPath);
					foreach (string url in onelinelinks) { Add(url);}
				}
			}
			catch(Exception ex)
			{
				Log.Add(ex);
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
        #endregion

      
        public override IEnumerator<MessageBase> GetEnumerator()
        {
            yield break;
        }
    }
}

/*
 * Wraps one Redemption mail item, either handed over from a store walk or opened from a saved .msg
 * file, and exposes its headers, body, flags and folder path through the EMAIL overrides. Every
 * getter reads through CurrentRDOMail, which lazily casts OriginalObject, so OriginalObject must
 * be assigned before LoadMetadata runs and before the hash is taken. Recipient strings come from
 * shared static helpers that filter recipients by type. Enumerating the message saves each
 * attachment to the container cache and yields it as a child message to be processed in turn.
 */
using System;
using System.Collections.Generic;
using Redemption;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace SydeNo.Messages
{
  public class RDO:EMAIL
  {
    /// <summary>
    /// Cached cast of OriginalObject; it stays null until the first CurrentRDOMail read.
    /// </summary>
    private RDOMail _CurrentRDOMail = null;
    /// <summary>
    /// An empty string means not yet loaded for these three fields; the getters fill them on first
    /// read, and the setters let the ID constructor fill them from the database.
    /// </summary>
    private string _To = "";
    private string _Subject = "";
    private string _Body = "";
    /// <summary>
    /// Folder path cache: null means not yet computed, while "" is also kept as a result after a
    /// failed walk.
    /// </summary>
    private string folder=null;
		
		/// <summary>
		/// Wraps a mail item already opened from a store. LoadMetadata must follow the
		/// OriginalObject assignment, and the hash is taken from ToString() only after metadata is
		/// loaded. Any failure is caught and recorded as Status "Error" with its message, so the
		/// object is still constructed.
		/// </summary>
		public RDO(RDOMail oneRDOMail,string theSourcePath,string theParentLogicalPath)
    {
			try
			{
        OriginalObject = oneRDOMail;
				
        SourcePath = theSourcePath;
        LogicalPath = theParentLogicalPath;

        LoadMetadata();            
        _HashCode = Common.Security.Hash.String(ToString());
      }
			catch (Exception ex)
			{
				Status = "Error";
				ErrorMessage = ex.Message;
				Log.Add(ex);
			}
    }

    public RDO()
    {
    }

    /// <summary>
    /// Loads a stored message by ID and copies only its TO, Subject and Body into this instance;
    /// OriginalObject is not set here.
    /// </summary>
    public RDO(long ID)
    {
      SydeNo.Messages.RDO u = SydeNo.Database.Message.GetEmailBy(ID);

      TO = u.TO;
      Subject = u.Subject;
      Body = u.Body;
    }

		/// <summary>
		/// Opens a saved message file by path, under the logical path given (a zip's entry is
		/// extracted into the cache but named under the zip). FileSize is first taken from the file
		/// on disk, then replaced by the item's size in LoadMetadata.
		/// </summary>
		public RDO(string theSourcePath,string theParentLogicalPath)
		{
			try
			{
				FileSize = new System.IO.FileInfo(theSourcePath).Length;
				SourcePath = theSourcePath;
				LogicalPath = theParentLogicalPath;

				OriginalObject = Outlook.Connection.GetBy(theSourcePath);

        LoadMetadata();            
        _HashCode = Common.Security.Hash.String(ToString());
			}
			catch (Exception ex)
			{
				Status = "Error";
				ErrorMessage = ex.Message;
				Log.Add(ex);
			}
		}

    /// <summary>
    /// Releases the COM object only for items opened from .msg files; items passed in through the
    /// first constructor are not released here.
    /// </summary>
    ~RDO()
    {
        if (OriginalObject == null)
            return;
        if (SourcePath.ToLower().EndsWith(".msg"))
        {
            if (Marshal.IsComObject(OriginalObject))
            {
                Marshal.FinalReleaseComObject(OriginalObject);
            }
            OriginalObject = null;
        }
    }
    

    private RDOMail CurrentRDOMail
    {
      get
      {
        if (_CurrentRDOMail == null)
        {
          _CurrentRDOMail = (RDOMail)OriginalObject;
        }

        return _CurrentRDOMail;
      }
    }
    
    /// <summary>
    /// Short display name. A subject under 23 characters is returned whole, and a longer one is cut
    /// to 20 characters plus "...", so a 30-character subject becomes 23 characters. Only an empty
    /// subject falls back to "Message " plus the entry ID; a null subject reads as " " and is
    /// returned as is.
    /// </summary>
    public override string Name
    {
      get
      {
        if(Subject !="")
        {
          if(Subject.Length<23) return Subject;
          else return Subject.Substring(0,20)+"...";
        }
        else return "Message "+EntryID;
      }
    }
    
    /// <summary>
    /// Builds a unique path in the container cache from a new GUID and the original extension, so
    /// attachments with the same name never overwrite each other. If the extension cannot be read,
    /// the path has no extension.
    /// </summary>
    private string GetCachedFileName(string theName)
    {
        try
        {
            return ContainerCache.Path + "\\"
                    + Guid.NewGuid().ToString() + " " + Path.GetExtension(theName);
        }
        catch (Exception ex)
        {
            Log.Add(ex);
            return ContainerCache.Path + "\\" + Guid.NewGuid().ToString();
        }
    }
    
    /// <summary>
    /// Returns "" instead of null or an exception, so callers such as Name always get a string.
    /// </summary>
    public override string EntryID
    {
      get
      {
				string EntryIDStr = "";
				
				try
				{
					EntryIDStr = CurrentRDOMail.EntryID;
					if (EntryIDStr == null) EntryIDStr = "";
					return EntryIDStr;
				}
				catch (Exception ex)
				{
					Log.Add(ex);
					return EntryIDStr;
				}
      }
    }

    public override string FROM
    {
      get
      {
        return GetEmailAddressFROM(CurrentRDOMail);
      }
    }

    public override string TO
    {
      get
      {
        // "" also serves as the not-loaded marker, so a message with no TO recipients is read
        // again on every access.
        if (_To == "") _To = GetEmailAddressesTO(CurrentRDOMail);
        return _To;
      }
      set
      {
        _To = value;
      }
    }

    public override string CC
    {
      get
      {
        return GetEmaiAddressesCC(CurrentRDOMail);
      }
    }

    public override string BCC
    {
      get
      {
        return GetEmaiAddressesBCC(CurrentRDOMail);
      }
    }
    
    public override string Subject
    {
      get
      {
        if(_Subject =="")
        {
          _Subject = CurrentRDOMail.Subject;
          // Replacing null with " " means the item is read only once, even when it has no subject.
          if(_Subject == null) _Subject = " ";
        }
        return _Subject;	
      }
      set
      {
        _Subject = value;
      }
    }

    public override string Body
    {
      get
      {
				try
				{
					// Uses the same lazy load as Subject. A failed read is logged, and the getter
					// returns whatever _Body holds, which is "" if it was never loaded.
					if (_Body == "")
					{
						_Body = CurrentRDOMail.Body;
						if (_Body == null) _Body = " ";
					}
				}
				catch (Exception ex)
				{
					Log.Add(ex);
				}

        return _Body;	
      }
      set
      {
        _Body = value;
      }
    }

    public override DateTime TimeReceived
    {
      get 
      { 
        return CurrentRDOMail.ReceivedTime; 
      }
    }
    
    public override DateTime TimeSent
    {
      get 
      { 
        return CurrentRDOMail.SentOn; 
      }
    }

    public override int AttachmentCount
    {
			get 
			{ 
				if(CurrentRDOMail.Attachments != null)
				{
					return CurrentRDOMail.Attachments.Count;
				} 
				return 0;
			}
    }

		/// <summary>
		/// Builds a string such as "Attachment: 2; a.pdf(12,345); b.txt(900)". The "###,###" format
		/// groups thousands and prints nothing for a size of 0, giving "()". Any exception while
		/// reading attachments yields "".
		/// </summary>
		public override string AttachmentNameList
		{
			get
			{
				try
				{
					if (CurrentRDOMail.Attachments == null) return "";
					if (CurrentRDOMail.Attachments.Count == 0) return "";
					string List = "Attachment: " + CurrentRDOMail.Attachments.Count;
					foreach (RDOAttachment a in CurrentRDOMail.Attachments)
					{
						List += "; " + a.FileName + string.Format("({0:###,###})", a.Size);
					}
					return List;
				}
				catch
				{
					return "";
				}
			}
		}

    public override int Size
    {
      get 
      {
        return CurrentRDOMail.Size; 
      }
    }

    public override bool UnRead
    {
      get 
      { 
        return CurrentRDOMail.UnRead; 
      }
    }
    
    public override bool Sent
    {
      get 
      { 
        return CurrentRDOMail.Sent; 
      }
    }
    
    public override string MessageClass
    {
      get 
      { 
        return CurrentRDOMail.MessageClass; 
      }
    }

    public override int Importance
    {
      get 
      { 
        return CurrentRDOMail.Importance; 
      }
    }

    public int BodyFormat
    {
      get 
      { 
        return CurrentRDOMail.BodyFormat; 
      }
    }

    public string Companies
    {
      get 
      { 
        return CurrentRDOMail.Companies;
      }
    }

    public int FlagStatus
    {
      get 
      { 
        return CurrentRDOMail.FlagStatus; 
      }
    }
    
    public int InternetCodepage
    {
      get 
      { 
        return CurrentRDOMail.InternetCodepage; 
      }
    }

    public override int Sensitivity
    {
      get 
      { 
        return CurrentRDOMail.Sensitivity; 
      }
    }

    public override string ConversationIndex
    {
      get 
      { 
        return CurrentRDOMail.ConversationIndex; 
      }
    }

    public override string ConversationTopic
    {
      get 
      { 
        return CurrentRDOMail.ConversationTopic; 
      }
    }

    public override string Categories
    {
      get 
      { 
        if(CurrentRDOMail.Categories == null) return "";
        else return CurrentRDOMail.Categories; 
      }
    }

    public override bool ReadReceiptRequested
    {
      get 
      { 
        return CurrentRDOMail.ReadReceiptRequested; 
      }
    }
   
    public override bool DeliveryReceiptRequested
    {
      get 
      { 
        return CurrentRDOMail.OriginatorDeliveryReportRequested; 
      }
    }

    /// <summary>
    /// Builds the path from the store's top folder down to the message's folder. Walking up the
    /// Parent chain pushes folder names until the IPM root is reached, and popping them reverses
    /// the order. For a message in Projects under Inbox, "Projects" and then "Inbox" are pushed,
    /// and the result is "Inbox\Projects". The root's own name is never included, and any failure
    /// caches "".
    /// </summary>
    public override string Folder
    {
      get
      {
        if (folder != null) return folder;

        try
        {
            Stack<string> folderNames = new Stack<string>();
            for (RDOFolder TheFolder = (RDOFolder)CurrentRDOMail.Parent;
                TheFolder.EntryID != CurrentRDOMail.Store.IPMRootFolder.EntryID;
                TheFolder = TheFolder.Parent)
            {
                folderNames.Push(TheFolder.Name);
            }
            folder = "";
            while (folderNames.Count > 0)
            {
                if (folder.Length != 0)
                    folder += @"\" + folderNames.Pop();
                else
                    folder = folderNames.Pop();
            }

        }
        catch
        {
            folder = "";
        }
        return folder;
      }
    }
		
  	/// <summary>
  	/// Fills the base metadata from the item; TimeAccess and TimeModified both come from
  	/// LastModificationTime. Fulltext.Extract receives this object and is called last, after the
  	/// type, times and size are set.
  	/// </summary>
  	private void LoadMetadata()
    {		
			DocumentType = "RDOMail";
			FileTypeID = 10000;

			TimeAccess = CurrentRDOMail.LastModificationTime;
			TimeCreated = CurrentRDOMail.CreationTime;
			TimeModified = CurrentRDOMail.LastModificationTime;

			FileSize=CurrentRDOMail.Size;
			FulltextString=Fulltext.Extract(this);
		}

    /// <summary>
    /// Prefers the sender address and falls back to the sender name. Any exception returns whatever
    /// was appended so far, usually "".
    /// </summary>
    public static string GetMessagesFromEmailAddress(RDOMail item)
    {
      StringBuilder str = new StringBuilder();
      try
			{
        if (!string.IsNullOrEmpty(item.SenderEmailAddress))
        {
          str.Append(item.SenderEmailAddress);
        }
        else
        {
          str.Append(item.SenderName);
        }
      }
      catch
      {
      }
      return str.ToString();
    }

    /// <summary>
    /// Mirrors GetMessagesFromEmailAddress, preferring the sender name over the address.
    /// </summary>
    public static string GetMessagesFromName(RDOMail item)
    {
      StringBuilder str = new StringBuilder();
			try
			{
				if (!string.IsNullOrEmpty(item.SenderName))
				{
					str.Append(item.SenderName);
				}
				else
				{
					str.Append(item.SenderEmailAddress);
				}
			}
			catch
			{
			}
      return str.ToString();
    }

    /// <summary>
    /// Formats the sender as "Name &lt;address&gt;" when both are present, and otherwise as
    /// whichever one exists. Returns "" when neither is set or when a read inside the try fails.
    /// </summary>
    public static string GetEmailAddressFROM(RDOMail item)
    {
      StringBuilder str = new StringBuilder();
      if (!string.IsNullOrEmpty(item.SenderName) || !string.IsNullOrEmpty(item.SenderEmailAddress))
      {
				try
				{
					if (!string.IsNullOrEmpty(item.SenderName) && !string.IsNullOrEmpty(item.SenderEmailAddress))
					{
						if (str.Length > 0) str.Append("; ");
						str.Append(item.SenderName).Append(" <").Append(item.SenderEmailAddress).Append(">");
					}
					else if (string.IsNullOrEmpty(item.SenderName) && !string.IsNullOrEmpty(item.SenderEmailAddress))
					{
						if (str.Length > 0) str.Append("; ");
						str.Append(item.SenderEmailAddress);
					}
					else if (!string.IsNullOrEmpty(item.SenderName) && string.IsNullOrEmpty(item.SenderEmailAddress))
					{
						if (str.Length > 0) str.Append("; ");
						str.Append(item.SenderName);
					}
				}
				catch
				{
				}
        
      }
      return str.ToString();

    }

    public static string GetMessagesFromAddress(RDOMail item)
    {
      return GetEmailAddressFROM(item);
    }


    /// <summary>
    /// Joins the recipients of one type with "; ", each written as "Name &lt;address&gt;", as a
    /// bare address or as a bare name; recipients with neither are skipped. Callers pass 1 for TO,
    /// 2 for CC and 3 for BCC, and Int32.MaxValue selects every recipient regardless of type. For
    /// example, a named recipient followed by an address-only one gives "Name &lt;address&gt;;
    /// address". Errors are logged, and the partial string is returned.
    /// </summary>
    public static string GetMessageEmailAddressesAndNames(RDOMail item, int addressType)
    {
      StringBuilder str = new StringBuilder();
      try
			{
      if (item == null) return str.ToString();
      if (item.Recipients == null) return str.ToString();
      RDORecipients recipient = item.Recipients;

      if (recipient != null && recipient.Count > 0)
      {
        foreach (RDORecipient r in recipient)
        {
          if (r.Type == addressType || addressType == Int32.MaxValue)
          {
            if (!string.IsNullOrEmpty(r.Name) && !string.IsNullOrEmpty(r.Address))
            {
              if (str.Length > 0) str.Append("; ");
              str.Append(r.Name).Append(" <").Append(r.Address).Append(">");
            }
            else if (string.IsNullOrEmpty(r.Name) && !string.IsNullOrEmpty(r.Address))
            {
              if (str.Length > 0) str.Append("; ");
              str.Append(r.Address);
            }
            else if (!string.IsNullOrEmpty(r.Name) && string.IsNullOrEmpty(r.Address))
            {
              if (str.Length > 0) str.Append("; ");
              str.Append(r.Name);
            }
          }
        }      
      }
		}
		catch (Exception ex)
		{
			Log.Add(ex);
		}
      return str.ToString();
    }


    /// <summary>
    /// Works like GetMessageEmailAddressesAndNames but writes only the address, falling back to the
    /// name when the address is empty. It has no try block, so exceptions from the item reach the
    /// caller.
    /// </summary>
    public static string GetMessageEmailAddresses(RDOMail item, int addressType)
		{ 
			StringBuilder str = new StringBuilder(); 
					
      RDORecipients recipient = item.Recipients;

      if (recipient != null && recipient.Count > 0)
      {
        foreach (RDORecipient r in recipient)
        {
          if (r.Type == addressType || addressType == Int32.MaxValue)
          {
            if (!string.IsNullOrEmpty(r.Address))
            {
              if (str.Length > 0) str.Append("; ");
              str.Append(r.Address);
            }
            else
            {
              if (str.Length > 0) str.Append("; ");
              str.Append(r.Name);
            }
          }
        }
      }
      return str.ToString();
    }

    /// <summary>
    /// Has the same shape as GetMessageEmailAddresses, but prefers the name and falls back to the
    /// address.
    /// </summary>
    public static string GetMessageNames(RDOMail item, int addressType)
    {
      StringBuilder str = new StringBuilder();

      RDORecipients recipient = item.Recipients;

      if (recipient != null && recipient.Count > 0)
      {
        foreach (RDORecipient r in recipient)
        {
          if (r.Type == addressType || addressType == Int32.MaxValue)
          {
            if (!string.IsNullOrEmpty(r.Name))
            {
              if (str.Length > 0) str.Append("; ");
              str.Append(r.Name);
            }
            else
            {
              if (str.Length > 0) str.Append("; ");
              str.Append(r.Address);
            }
          }
        }
      }
      return str.ToString();
    }

    /// <summary>
    /// The wrappers below fix the recipient type: 1 for TO, 2 for CC and 3 for BCC.
    /// GetEmailAddressesTO, GetEmaiAddressesCC and GetEmaiAddressesBCC return the same strings as
    /// the matching Get...Addresses methods.
    /// </summary>
    public static string GetMessageToAddresses(RDOMail item)
    {
      return GetMessageEmailAddressesAndNames(item, 1);
    }

    public static string GetMessageToEmailAddresses(RDOMail item)
    {
      return GetMessageEmailAddresses(item, 1);
    }

    public static string GetMessageToNames(RDOMail item)
    {
      return GetMessageNames(item, 1);
    }

    public static string GetEmailAddressesTO(RDOMail item)
    {
      return GetMessageEmailAddressesAndNames(item, 1);
    }


    public static string GetMessageCCAddresses(RDOMail item)
    {
      return GetMessageEmailAddressesAndNames(item, 2);
    }

    public static string GetMessageCCEmailAddresses(RDOMail item)
    {
      return GetMessageEmailAddresses(item, 2);
    }

    public static string GetMessageCCNames(RDOMail item)
    {
      return GetMessageNames(item, 2);
    }

    public static string GetEmaiAddressesCC(RDOMail item)
    {
      return GetMessageEmailAddressesAndNames(item, 2);
    }


    public static string GetMessageBCCAddresses(RDOMail item)
    {
      return GetMessageEmailAddressesAndNames(item, 3);
    }

    public static string GetMessageBCCEmailAddresses(RDOMail item)
    {
      return GetMessageEmailAddresses(item, 3);
    }

    public static string GetMessageBCCNames(RDOMail item)
    {
      return GetMessageNames(item, 3);
    }

    public static string GetEmaiAddressesBCC(RDOMail item)
    {
      return GetMessageEmailAddressesAndNames(item, 3);
    }

    /// <summary>
    /// Saves each attachment to a fresh cache file and yields it as a child message. The child's
    /// logical path is this message's path plus the attachment name. Because of yield, each file is
    /// written only when the caller advances to it. A failed save is reported through
    /// AfterFoundOneError, and that attachment is skipped.
    /// </summary>
    public override IEnumerator<MessageBase> GetEnumerator()
		{
			if (CurrentRDOMail != null && CurrentRDOMail.Attachments != null)
			{
				foreach (RDOAttachment oneRDOAttachment in CurrentRDOMail.Attachments)
				{
					string FullPath = GetCachedFileName(oneRDOAttachment.FileName);
					try
					{
						oneRDOAttachment.SaveAsFile(FullPath);
					}
					catch (Exception ex)
					{
						AfterFoundOneError(string.Format("Can not save attachemnt: {0}, error happenned: {1}", oneRDOAttachment.FileName, ex.Message));
						continue;
					}
					MessageBase oneMessage = Create(FullPath, LogicalPath + @"\" + oneRDOAttachment.FileName);
					// The child takes this message's Owner.
					oneMessage.Owner = Owner;
					yield return oneMessage;
				}
			}
		}
  }
}

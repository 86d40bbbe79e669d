/*
 * Stand-in for Redemption (RDO), the MAPI library over Outlook's mail stores. A store ("PST") is one
 * XML file: <store><folder Name EntryID> holding <mail EntryID> and subfolders; a mail holds its
 * properties as <f n="name">value</f> (dates in UTC), <recipient Type Name Address/> and
 * <attachment FileName>base64</attachment>. A session logs on to a profile of ProfMan's folder and
 * opens its stores; AddPSTStore creates the file if needed and adds it to the profile. Changes are
 * written on Save, on adding a folder and when the store is removed or the session logs off. A new
 * mail joins its folder on its first Save; one never saved is dropped, as MAPI drops it.
 * GetMessageFromMsgFile reads a real .msg file through MsgReader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ProfMan;
using MsgReader.Outlook;

namespace Redemption
{
    public enum rdoStoreType { olStoreUnicode = 2, olStoreANSI = 3 }

    /// <summary>
    /// A MAPI collection: indexes start at 1, and walking it goes over a copy, so the list may
    /// change meanwhile (the output PST is added while a profile's stores are walked).
    /// </summary>
    public class RDOCollection<T> : IEnumerable
    {
        internal List<T> List = new List<T>();

        public int Count
        {
            get { return List.Count; }
        }

        public T this[int index]
        {
            get { return List[index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return List.ToList().GetEnumerator();
        }
    }

    public class RDOSession
    {
        internal string ProfileName;
        RDOStores stores;

        public RDOSession()
        {
            stores = new RDOStores { Session = this };
        }

        public RDOStores Stores
        {
            get { return stores; }
        }

        /// <summary>
        /// Opens the profile's stores; a store whose file is gone is left out, as Outlook would.
        /// </summary>
        public void Logon(string profileName, string password, bool showDialog, bool newSession, int parentWindowHandle, bool noMailbox)
        {
            List<string> lines = ProfileFolder.Lines(profileName);
            ProfileName = profileName;
            foreach (string[] store in lines.Select(l => l.Split('\t')).Where(s => File.Exists(s[0])))
                stores.List.Add(new RDOPstStore(stores, store[0], store.Length > 1 ? store[1] : Path.GetFileNameWithoutExtension(store[0])));
        }

        public void Logoff()
        {
            foreach (RDOPstStore store in stores.List)
                store.Write();
            stores.List.Clear();
        }

        public RDOMail GetMessageFromMsgFile(string fileName, bool create)
        {
            using (Storage.Message msg = new Storage.Message(fileName))
                return RDOMail.Of(null, RDOMail.FromMsg(msg));
        }
    }

    public class RDOStores : RDOCollection<RDOStore>
    {
        internal RDOSession Session;

        /// <summary>
        /// Adds the store to the session and to its profile, creating the file when it does not
        /// exist. A file already open in the session gives its store back.
        /// </summary>
        public RDOPstStore AddPSTStore(string path, int format, string displayName)
        {
            RDOPstStore store = List.OfType<RDOPstStore>().FirstOrDefault(s => s.FileName == path);
            if (store != null)
                return store;
            store = new RDOPstStore(this, path, displayName);
            List.Add(store);
            File.AppendAllText(ProfileFolder.FileOf(Session.ProfileName), path + "\t" + displayName + Environment.NewLine);
            return store;
        }
    }

    public class RDOStore
    {
        public string Name;
        public RDOFolder IPMRootFolder;
    }

    public class RDOPstStore : RDOStore
    {
        internal string FileName;
        RDOStores stores;
        XDocument document;
        bool changed;

        internal RDOPstStore(RDOStores stores, string fileName, string name)
        {
            this.stores = stores;
            FileName = fileName;
            Name = name;
            if (File.Exists(fileName))
            {
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { CheckCharacters = false }))
                    document = XDocument.Load(reader);
            }
            else
            {
                document = new XDocument(new XElement("store", RDOFolder.NewElement("Top of Personal Folders")));
                Changed(true);
            }
            IPMRootFolder = new RDOFolder(this, document.Root.Element("folder"));
        }

        internal void Changed(bool write)
        {
            changed = true;
            if (write)
                Write();
        }

        internal void Write()
        {
            if (!changed)
                return;
            lock (document)
            {
                using (XmlWriter writer = XmlWriter.Create(FileName, new XmlWriterSettings { CheckCharacters = false, Indent = true }))
                    document.Save(writer);
            }
            changed = false;
        }

        /// <summary>
        /// Writes the file and takes the store out of its session and profile.
        /// </summary>
        public void Remove()
        {
            Write();
            stores.List.Remove(this);
            string profile = ProfileFolder.FileOf(stores.Session.ProfileName);
            File.WriteAllLines(profile, File.ReadAllLines(profile).Where(l => l.Split('\t')[0] != FileName));
        }
    }

    public class RDOFolder
    {
        internal RDOPstStore Store;
        internal XElement Element;

        internal RDOFolder(RDOPstStore store, XElement element)
        {
            Store = store;
            Element = element;
        }

        internal static XElement NewElement(string name)
        {
            return new XElement("folder", new XAttribute("Name", name), new XAttribute("EntryID", Guid.NewGuid().ToString("N").ToUpper()));
        }

        public string Name
        {
            get { return (string)Element.Attribute("Name"); }
        }

        public string EntryID
        {
            get { return (string)Element.Attribute("EntryID"); }
        }

        /// <summary>
        /// The folder above; null above the store's top folder.
        /// </summary>
        public RDOFolder Parent
        {
            get { return Element.Parent.Name == "folder" ? new RDOFolder(Store, Element.Parent) : null; }
        }

        public RDOFolders Folders
        {
            get { return new RDOFolders(this); }
        }

        public RDOItems Items
        {
            get { return new RDOItems(this); }
        }
    }

    public class RDOFolders : RDOCollection<RDOFolder>
    {
        RDOFolder parent;

        internal RDOFolders(RDOFolder parent)
        {
            this.parent = parent;
            List = parent.Element.Elements("folder").Select(e => new RDOFolder(parent.Store, e)).ToList();
        }

        /// <summary>
        /// The subfolder of that name, found without case; null when there is none.
        /// </summary>
        public RDOFolder this[string name]
        {
            get { return List.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public RDOFolder Add(string name)
        {
            RDOFolder folder = new RDOFolder(parent.Store, RDOFolder.NewElement(name));
            parent.Element.Add(folder.Element);
            List.Add(folder);
            parent.Store.Changed(true);
            return folder;
        }
    }

    public class RDOItems : RDOCollection<RDOMail>
    {
        RDOFolder folder;

        internal RDOItems(RDOFolder folder)
        {
            this.folder = folder;
            List = folder.Element.Elements("mail").Select(e => RDOMail.Of(folder.Store, e)).ToList();
        }

        public RDOMail Add(string messageClass)
        {
            XElement element = new XElement("mail", new XAttribute("EntryID", Guid.NewGuid().ToString("N").ToUpper()));
            RDOMail mail = RDOMail.Of(folder.Store, element);
            mail.NewIn = folder.Element;
            mail.Set("MessageClass", messageClass);
            mail.Set("CreationTime", DateTime.UtcNow);
            mail.Set("LastModificationTime", DateTime.UtcNow);
            List.Add(mail);
            return mail;
        }
    }

    public class RDOMail
    {
        internal RDOPstStore StoreOf;
        internal XElement Element;
        // The folder of a mail made by Items.Add and not yet saved.
        internal XElement NewIn;

        /// <summary>
        /// Wraps a mail element; a contact comes as an RDOContactItem.
        /// </summary>
        internal static RDOMail Of(RDOPstStore store, XElement element)
        {
            RDOMail mail = ((string)element.Elements("f").FirstOrDefault(f => (string)f.Attribute("n") == "MessageClass") ?? "").StartsWith("IPM.Contact") ? new RDOContactItem() : new RDOMail();
            mail.StoreOf = store;
            mail.Element = element;
            return mail;
        }

        internal static XElement FromMsg(Storage.Message msg)
        {
            RDOMail mail = Of(null, new XElement("mail", new XAttribute("EntryID", Guid.NewGuid().ToString("N").ToUpper())));
            mail.Set("MessageClass", msg.Type == MessageType.Contact ? "IPM.Contact" : msg.Type == MessageType.Appointment ? "IPM.Appointment"
                : msg.Type == MessageType.Task ? "IPM.Task" : msg.Type == MessageType.StickyNote ? "IPM.StickyNote" : "IPM.Note");
            mail.Set("Subject", msg.Subject);
            mail.Set("Body", msg.BodyText);
            mail.Set("BodyFormat", msg.BodyHtml != null ? 2 : 1);
            mail.Set("SenderName", msg.Sender == null ? null : msg.Sender.DisplayName);
            mail.Set("SenderEmailAddress", msg.Sender == null ? null : msg.Sender.Email);
            mail.Set("SentOn", msg.SentOn);
            mail.Set("ReceivedTime", msg.ReceivedOn);
            mail.Set("CreationTime", msg.CreationTime);
            mail.Set("LastModificationTime", msg.LastModificationTime);
            mail.Set("3FFA001E", msg.LastModifierName);
            mail.Set("Importance", (int?)msg.Importance);
            mail.Set("ConversationIndex", msg.ConversationIndex);
            mail.Set("ConversationTopic", msg.ConversationTopic);
            mail.Set("Categories", msg.Categories == null ? null : string.Join(", ", msg.Categories));
            mail.Set("Sent", msg.SentOn != null);
            if (msg.Contact != null)
            {
                mail.Set("Email1Address", msg.Contact.Email1EmailAddress);
                mail.Set("Email2Address", msg.Contact.Email2EmailAddress);
            }
            foreach (Storage.Recipient r in msg.Recipients)
                mail.Element.Add(new XElement("recipient", new XAttribute("Type", r.Type == RecipientType.Cc ? 2 : r.Type == RecipientType.Bcc ? 3 : 1),
                    new XAttribute("Name", r.DisplayName ?? ""), new XAttribute("Address", r.Email ?? "")));
            foreach (object a in msg.Attachments)
            {
                Storage.Attachment file = a as Storage.Attachment;
                Storage.Message embedded = a as Storage.Message;
                byte[] data = file != null ? file.Data : null;
                if (embedded != null)
                {
                    MemoryStream stream = new MemoryStream();
                    embedded.Save(stream);
                    data = stream.ToArray();
                }
                mail.Element.Add(new XElement("attachment", new XAttribute("FileName", file != null ? file.FileName : embedded.FileName), Convert.ToBase64String(data)));
            }
            return mail.Element;
        }

        internal string Get(string name)
        {
            return (string)Element.Elements("f").FirstOrDefault(f => (string)f.Attribute("n") == name);
        }

        internal void Set(string name, object value)
        {
            Element.Elements("f").Where(f => (string)f.Attribute("n") == name).Remove();
            if (value is DateTimeOffset)
                value = ((DateTimeOffset)value).UtcDateTime;
            if (value is DateTime)
                value = XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Utc);
            if (value is bool)
                value = (bool)value ? "true" : "false";
            if (value != null)
                Element.Add(new XElement("f", new XAttribute("n", name), Convert.ToString(value, CultureInfo.InvariantCulture)));
            if (StoreOf != null)
                StoreOf.Changed(false);
        }

        DateTime Date(string name)
        {
            string value = Get(name);
            return value == null ? DateTime.MinValue : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Local);
        }

        int Int(string name)
        {
            return int.Parse(Get(name) ?? "0", CultureInfo.InvariantCulture);
        }

        public string EntryID { get { return (string)Element.Attribute("EntryID"); } }
        public string MessageClass { get { return Get("MessageClass") ?? "IPM.Note"; } }
        public string Subject { get { return Get("Subject"); } }
        public string Body { get { return Get("Body"); } }
        public string SenderName { get { return Get("SenderName"); } }
        public string SenderEmailAddress { get { return Get("SenderEmailAddress"); } }
        public DateTime SentOn { get { return Date("SentOn"); } }
        public DateTime ReceivedTime { get { return Date("ReceivedTime"); } }
        public DateTime CreationTime { get { return Date("CreationTime"); } }
        public DateTime LastModificationTime { get { return Date("LastModificationTime"); } }
        public int Importance { get { return Get("Importance") == null ? 1 : Int("Importance"); } }
        public int Sensitivity { get { return Int("Sensitivity"); } }
        public int BodyFormat { get { return Int("BodyFormat"); } }
        public int FlagStatus { get { return Int("FlagStatus"); } }
        public int InternetCodepage { get { return Int("InternetCodepage"); } }
        public string Companies { get { return Get("Companies"); } }
        public string ConversationIndex { get { return Get("ConversationIndex"); } }
        public string ConversationTopic { get { return Get("ConversationTopic"); } }
        public string Categories { get { return Get("Categories"); } }
        public bool ReadReceiptRequested { get { return Get("ReadReceiptRequested") == "true"; } }
        public bool OriginatorDeliveryReportRequested { get { return Get("OriginatorDeliveryReportRequested") == "true"; } }
        public bool UnRead { get { return Get("UnRead") == "true"; } set { Set("UnRead", value); } }
        public bool Sent { get { return Get("Sent") == "true"; } set { Set("Sent", value); } }

        /// <summary>
        /// The size of the mail's contents: its values, recipients aside.
        /// </summary>
        public int Size { get { return Element.Value.Length; } }

        /// <summary>
        /// The folder holding the mail; null for a mail read from a .msg file.
        /// </summary>
        public object Parent { get { return StoreOf == null ? null : new RDOFolder(StoreOf, Element.Parent); } }
        public RDOStore Store { get { return StoreOf; } }
        public RDOFields Fields { get { return new RDOFields(this); } }

        public RDORecipients Recipients
        {
            get { return new RDORecipients { List = Element.Elements("recipient").Select(e => new RDORecipient(e)).ToList() }; }
        }

        public RDOAttachments Attachments
        {
            get { return new RDOAttachments { List = Element.Elements("attachment").Select(e => new RDOAttachment(e)).ToList() }; }
        }

        /// <summary>
        /// Copies every property, recipient and attachment onto the target mail, which keeps its
        /// EntryID.
        /// </summary>
        public void CopyTo(RDOMail target)
        {
            target.Element.ReplaceNodes(Element.Elements());
            target.StoreOf.Changed(false);
        }

        public void Save()
        {
            if (Element.Parent == null)
                NewIn.Add(Element);
            StoreOf.Changed(true);
        }
    }

    public class RDOContactItem : RDOMail
    {
        public string Email1Address { get { return Get("Email1Address"); } }
        public string Email2Address { get { return Get("Email2Address"); } }
    }

    /// <summary>
    /// A mail's properties by MAPI tag or by name. Tags are kept under their hex value, but for
    /// PR_CREATION_TIME and PR_LAST_MODIFICATION_TIME, which are the mail's own times. Read back
    /// as text.
    /// </summary>
    public class RDOFields
    {
        RDOMail mail;

        internal RDOFields(RDOMail mail)
        {
            this.mail = mail;
        }

        static string NameOf(int tag)
        {
            return tag == 0x30070040 ? "CreationTime" : tag == 0x30080040 ? "LastModificationTime" : tag.ToString("X8");
        }

        public object this[int tag]
        {
            get { return mail.Get(NameOf(tag)); }
            set { mail.Set(NameOf(tag), value); }
        }

        public object this[string name]
        {
            get { return mail.Get(name); }
            set { mail.Set(name, value); }
        }
    }

    public class RDORecipients : RDOCollection<RDORecipient>
    {
    }

    public class RDORecipient
    {
        XElement element;

        internal RDORecipient(XElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// 1 To, 2 Cc, 3 Bcc.
        /// </summary>
        public int Type { get { return (int)element.Attribute("Type"); } }
        public string Name { get { return (string)element.Attribute("Name"); } }
        public string Address { get { return (string)element.Attribute("Address"); } }
    }

    public class RDOAttachments : RDOCollection<RDOAttachment>
    {
    }

    public class RDOAttachment
    {
        XElement element;

        internal RDOAttachment(XElement element)
        {
            this.element = element;
        }

        public string FileName { get { return (string)element.Attribute("FileName"); } }
        public int Size { get { return Convert.FromBase64String(element.Value).Length; } }

        public void SaveAsFile(string path)
        {
            File.WriteAllBytes(path, Convert.FromBase64String(element.Value));
        }
    }
}

/*
 * Stand-in for Lotus Notes (the Domino COM classes), which needs a Notes client. An NSF is one XML
 * file of the stand-in's own: <nsf> holds <document>s, each with its items (a single text or date,
 * or a list of them) and its attachments with their bytes in base64. The ($All) view lists every
 * document in the order they were saved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Domino
{
    public enum EMBED_TYPE
    {
        EMBED_ATTACHMENT = 1454
    }

    public class NotesSession
    {
        public bool ConvertMime = true;

        public string NotesVersion
        {
            get { return "Interop.Domino stand-in " + typeof(NotesSession).Assembly.GetName().Version; }
        }

        /// <summary>
        /// The stand-in has no user ID file, so there is nothing to unlock.
        /// </summary>
        public void Initialize(string password)
        {
        }

        /// <summary>
        /// Opens the database when its file exists; otherwise it is returned closed.
        /// </summary>
        public NotesDatabase GetDatabase(string server, string fileName, bool createOnFail)
        {
            NotesDatabase db = new NotesDatabase(fileName);
            if (File.Exists(fileName)) db.Open();
            return db;
        }

        /// <summary>
        /// Knows only @AttachmentNames; like Notes, a document without attachments gives one "".
        /// </summary>
        public object Evaluate(string formula, NotesDocument doc)
        {
            if (formula != "@AttachmentNames")
                throw new NotSupportedException("Formula not supported by the stand-in: " + formula);
            object[] names = doc.Attachments.Select(a => (object)a.Name).ToArray();
            return names.Length > 0 ? names : new object[] { "" };
        }
    }

    public class NotesDatabase
    {
        internal List<NotesDocument> Documents = new List<NotesDocument>();

        internal NotesDatabase(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
        public bool IsOpen { get; private set; }

        public void Open()
        {
            Documents = XDocument.Load(FilePath).Root.Elements("document").Select(e => new NotesDocument(this, e)).ToList();
            IsOpen = true;
        }

        /// <summary>
        /// The new database gets the template's documents; an existing file is not overwritten.
        /// </summary>
        public NotesDatabase CreateFromTemplate(string server, string fileName, bool inherit, int maxSize)
        {
            File.Copy(FilePath, fileName);
            NotesDatabase db = new NotesDatabase(fileName);
            db.Open();
            return db;
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this, null);
        }

        public NotesDocument GetDocumentByUNID(string unid)
        {
            return Documents.FirstOrDefault(d => d.UniversalID == unid);
        }

        public NotesView GetView(string name)
        {
            return name == "($All)" ? new NotesView(this) : null;
        }

        internal void Write()
        {
            new XElement("nsf", Documents.Select(d => d.ToXml())).Save(FilePath);
        }
    }

    public class NotesView
    {
        NotesDatabase db;

        internal NotesView(NotesDatabase theDatabase)
        {
            db = theDatabase;
        }

        public int EntryCount
        {
            get { return db.Documents.Count; }
        }

        public NotesDocument GetFirstDocument()
        {
            return db.Documents.FirstOrDefault();
        }

        public NotesDocument GetNextDocument(NotesDocument doc)
        {
            int i = db.Documents.IndexOf(doc) + 1;
            return i < db.Documents.Count ? db.Documents[i] : null;
        }
    }

    public class NotesItem
    {
        public string Name { get; internal set; }
        /// <summary>
        /// A string, a DateTime, or an object[] of them.
        /// </summary>
        public object Values { get; internal set; }
    }

    public class NotesRichTextItem : NotesItem
    {
        internal NotesDocument Parent;

        /// <summary>
        /// Attaches a copy of the file at source to the document, under its file name.
        /// </summary>
        public NotesEmbeddedObject EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            string fileName = Path.GetFileName(source);
            NotesEmbeddedObject o = new NotesEmbeddedObject { type = type, Name = fileName, Source = fileName, Bytes = File.ReadAllBytes(source) };
            Parent.Attachments.Add(o);
            return o;
        }
    }

    public class NotesEmbeddedObject
    {
        public EMBED_TYPE type { get; internal set; }
        public string Name { get; internal set; }
        public string Source { get; internal set; }
        internal byte[] Bytes;

        public void ExtractFile(string path)
        {
            File.WriteAllBytes(path, Bytes);
        }
    }

    public class NotesDocument
    {
        NotesDatabase db;
        List<NotesItem> items = new List<NotesItem>();
        internal List<NotesEmbeddedObject> Attachments = new List<NotesEmbeddedObject>();

        public string UniversalID { get; private set; }
        public DateTime Created { get; private set; }
        public DateTime LastModified { get; private set; }
        public DateTime LastAccessed { get; private set; }

        internal NotesDocument(NotesDatabase theDatabase, XElement e)
        {
            db = theDatabase;
            if (e == null)
            {
                UniversalID = Guid.NewGuid().ToString("N").ToUpper();
                Created = LastModified = LastAccessed = DateTime.Now;
                return;
            }
            UniversalID = (string)e.Attribute("unid");
            Created = (DateTime)e.Attribute("created");
            LastModified = (DateTime)e.Attribute("modified");
            LastAccessed = (DateTime)e.Attribute("accessed");
            foreach (XElement i in e.Elements("item"))
            {
                object[] values = i.Elements().Select(v => v.Name == "date" ? (object)(DateTime)v : v.Value).ToArray();
                items.Add(new NotesItem { Name = (string)i.Attribute("name"), Values = i.Attribute("list") != null ? values : values[0] });
            }
            foreach (XElement a in e.Elements("attachment"))
                Attachments.Add(new NotesEmbeddedObject { type = (EMBED_TYPE)(int)a.Attribute("type"), Name = (string)a.Attribute("name"), Source = (string)a.Attribute("source"), Bytes = Convert.FromBase64String(a.Value) });
        }

        /// <summary>
        /// The bytes the document takes in its NSF file.
        /// </summary>
        public int Size
        {
            get { return Encoding.UTF8.GetByteCount(ToXml().ToString(SaveOptions.DisableFormatting)); }
        }

        NotesItem Find(string name)
        {
            return items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public bool HasItem(string name)
        {
            return Find(name) != null;
        }

        public object GetItemValue(string name)
        {
            NotesItem i = Find(name);
            return i == null ? new object[] { "" } : i.Values;
        }

        /// <summary>
        /// Keeps the value as given: a string or DateTime, or an array of them (anything else is
        /// kept as text).
        /// </summary>
        public NotesItem ReplaceItemValue(string name, object value)
        {
            items.RemoveAll(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            NotesItem item = new NotesItem { Name = name, Values = value };
            items.Add(item);
            return item;
        }

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            NotesRichTextItem item = new NotesRichTextItem { Name = name, Values = "", Parent = this };
            items.Add(item);
            return item;
        }

        public NotesEmbeddedObject GetAttachment(string fileName)
        {
            return Attachments.FirstOrDefault(a => a.Name == fileName);
        }

        /// <summary>
        /// Adds the document to its database, if new, and writes the database file.
        /// </summary>
        public bool Save(bool force, bool makeResponse)
        {
            LastModified = LastAccessed = DateTime.Now;
            if (!db.Documents.Contains(this)) db.Documents.Add(this);
            db.Write();
            return true;
        }

        internal XElement ToXml()
        {
            return new XElement("document",
                new XAttribute("unid", UniversalID), new XAttribute("created", Created),
                new XAttribute("modified", LastModified), new XAttribute("accessed", LastAccessed),
                items.Select(i => new XElement("item", new XAttribute("name", i.Name),
                    i.Values is object[] ? new XAttribute("list", "1") : null,
                    (i.Values as object[] ?? new[] { i.Values }).Select(v => v is DateTime ? new XElement("date", v) : new XElement("text", Convert.ToString(v, CultureInfo.InvariantCulture))))),
                Attachments.Select(a => new XElement("attachment", new XAttribute("type", (int)a.type),
                    new XAttribute("name", a.Name), new XAttribute("source", a.Source), Convert.ToBase64String(a.Bytes))));
        }
    }
}

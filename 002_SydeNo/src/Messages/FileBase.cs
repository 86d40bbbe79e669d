/*
 * Describes files taken in as messages: size, paths and a content hash, plus document fields and
 * full-text extraction. TextFile adds extension-based detection of plain text files and saving
 * pasted text to a new file.
 */
using System;
using System.IO;
using Common.Security;


namespace SydeNo.Messages
{
    /// <summary>
    /// Base for file messages. The constructor with a path reads the file's length and hash at
    /// construction time.
    /// </summary>
    public class FileBase : MessageBase
    {
        public string ApplicationName;
        public string Author;
        public string Title;
        public string FileExtension;
        public int Pages;
        public string Company;
        public string Keywords;
        public string LastDatePrinted;
        public string LastDateEdited;
       public string MimeType;
       

       /// <summary>
       /// FileInfo.Length throws if the file does not exist. Init runs before the hash is computed.
       /// </summary>
       public FileBase(string theSourcePath, string theLogicalPath)
        {
            this.FileSize = new System.IO.FileInfo(theSourcePath).Length;
            this.SourcePath = theSourcePath;
            this.LogicalPath = theLogicalPath;
            this.Init();
            // For files over 10,000,000 bytes, pending window messages are processed once before
            // hashing so the UI can refresh first.
            if (this.FileSize > 10000000)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            // The hash is taken from the file contents on disk.
            this._HashCode = Hash.File(theSourcePath);
        }
        public FileBase()
        {
        }


        public override void Init()
        {
        }
        public override string FulltextString
        {
            get
            {
                return  Fulltext.Extract(SourcePath);
            }
        
        }

        public static bool IsValidFileOrDirecty(string fileorpath)
        {
            if (Directory.Exists(fileorpath))
                return true;
            else if (File.Exists(fileorpath))
                return true;
            return false;
        }

    }

    /// <summary>
    /// File message for text types. Detection is driven by the SettingTextFileExtensionList
    /// setting.
    /// </summary>
    public class TextFile : FileBase
    {
        public static string SettingTextFileExtensionList = ".txt;.html;.htm;.log";

        public static string SettingPastedTextFileLocation;
        /// <summary>
        /// Sets the same size, path and hash as FileBase but does not call Init.
        /// </summary>
        public TextFile(string theSourcePath, string theLogicalPath)
        {
            this.FileSize = new System.IO.FileInfo(theSourcePath).Length;
            this.SourcePath = theSourcePath;
            this.LogicalPath = theLogicalPath;
            this._HashCode = Hash.File(theSourcePath);
        }
        public TextFile()
        {
        }
        /// <summary>
        /// Lowercases the extension and rejects ".doc". Otherwise it accepts an extension that is a
        /// whole entry of the list, so ".htm" matches its own entry, and neither an empty extension
        /// nor ".ht" matches.
        /// </summary>
        public static bool IsTextFile(string theExtension)
        {
            theExtension = theExtension.ToLower();

            if (theExtension == ".doc")
                return false;
            
            if ((";" + SettingTextFileExtensionList + ";").IndexOf(";" + theExtension + ";") >= 0)
                return true;

            return false;

        }
        /// <summary>
        /// Writes result to a new .txt file named with a GUID in the pasted-text location and
        /// returns the full path.
        /// </summary>
        public static string SavIntoPastedFFolder(string result)
        {
            // The location is joined without a separator, so it needs a trailing path separator to
            // place the file inside that folder.
            string newFullName = SettingPastedTextFileLocation + Guid.NewGuid().ToString() +".txt";
            
            using (StreamWriter writer = new StreamWriter(newFullName))
            {
                writer.Write(result);
                writer.Close();
            }
            return newFullName;
        }
    }
}

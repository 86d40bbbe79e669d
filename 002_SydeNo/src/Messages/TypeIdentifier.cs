/*
 * Sorts an input path into a numeric type and a short description.
 */
using System;
using System.IO;

using SydeNo.Messages.Web;

namespace SydeNo.Messages
{
    public class TypeIdentifier
    {
        public int FileTypeID;
        public string Description;
        public TypeIdentifier(string thePath)
        {
            if (thePath.ToLower().StartsWith("outlookprofile://"))
            {
                this.FileTypeID = MessageType.ID_OutlookProfile_9998;
                Description = "OutlookProfile";
                return;
            }
            if (URL.IsValidURL(thePath))
            {
                this.FileTypeID = MessageType.ID_URL_2;
                Description = "URL";
                return;
            }

            // A directory gets the literal type 1 rather than a MessageType constant.
            if (Directory.Exists(thePath))
            {
                this.FileTypeID = 1;
                Description = "File Directory";
                return;
            }

            // The extension keeps its dot and is empty when the path has none.
            string extension = Path.GetExtension(thePath);

            // Matching is case sensitive, so ".MSG" goes to the default branch.
            switch (extension)
            {
                case ".msg":
                    FileTypeID = MessageType.ID_MSG_148;
                    Description = extension;
                    break;
                case ".pst":
                    FileTypeID = MessageType.ID_PST_336;
                    Description = extension;
                    break;
                case ".nsf":
                    FileTypeID = MessageType.ID_NSF_900;
                    Description = extension;
                    break;
                case ".zip":
                    FileTypeID = MessageType.ID_ZIP_12;
                    Description = extension;
                    break;
                case ".docx":
                    FileTypeID = MessageType.ID_DOCX_12;
                    Description = extension;
                    break;
                // Any other or empty extension becomes ID_FILE_9999, and the extension itself is
                // used as the description.
                default:
                    FileTypeID = MessageType.ID_FILE_9999;
                    Description = extension;
                    break;
            }
        }
    }
}

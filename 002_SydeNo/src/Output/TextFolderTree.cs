/*
 * Writes each message's full text as a .txt file into a folder tree under Path that mirrors the
 * message's source path. Export sets the message to Finished before writing and switches it to
 * Error on any exception. Successes are counted in MessageCount and failures in
 * MessageErrorNumber. GetTargetFolder builds and creates the mirrored folder, and IsUnderPath
 * keeps both that folder and the final file inside Path.
 */
using System;

namespace SydeNo.Output
{
    public class TextFolderTree : Base
    {
        public override void Export(Messages.MessageBase oneMessage)
        {

            // A message that already failed earlier is left as it is and is not counted.
            if (oneMessage.Status == "Error") return;

            oneMessage.Status = "Finished";
            oneMessage.ErrorMessage = "";
            try
            {
                // A message with no text produces no file but keeps the Finished status set above.
                if (oneMessage.FulltextString == null) return;

                string path = GetTargetFolder(oneMessage);
                // Dots are stripped from the name, so "mail.msg" becomes "mailmsg.txt".
                string theFileName = oneMessage.Name.Replace(".", "") + ".txt";
                string theFullName = path + "\\" + theFileName;
                if (!IsUnderPath(theFullName))
                    throw new System.IO.IOException("Target file is outside the output folder: " + theFullName);

                oneMessage.SaveFulltext(theFullName);
                MessageCount++;

            }
            catch (System.Exception e)
            {
                oneMessage.Status = "Error";
                oneMessage.ErrorMessage = "Error when copy a message. " + e.Message + "; " + oneMessage.SourcePath;
                MessageErrorNumber ++;
                Log.Add(e);
            }
        }

        private string GetTargetFolder(Messages.MessageBase oneMessage)
        {
            try
            {
                // The root is stripped before combining because Path.Combine returns a rooted
                // second argument unchanged. For example, "c:\data\x.txt" loses its "c:\" and
                // becomes "c:\testout\data\x.txt".
                string folder = oneMessage.SourcePath.Replace("://", @"\");
                folder = folder.Replace("/", @"\");

                string root = System.IO.Path.GetPathRoot(oneMessage.SourcePath);
                if (root.TrimStart('\\', '/') != "") folder = folder.Replace(root, "");
                // A root that is only a separator, such as "/" or "\", is left to this trim, as
                // replacing it would remove every separator.
                folder = folder.TrimStart('\\');
                folder = System.IO.Path.Combine(this.Path, folder);
                if (!IsUnderPath(folder))
                    throw new System.IO.IOException("Target folder is outside the output folder: " + folder);

                if (!System.IO.Directory.Exists(folder))
                {
                    System.IO.Directory.CreateDirectory(folder);
                }
                return folder;
            }
            catch (System.Exception e)
            {
                // Thrown on, so Export records the real cause on the message.
                Log.Add(e);
                throw;
            }
        }

        private bool IsUnderPath(string target)
        {
            // Both paths are made absolute and end in exactly one separator, so "c:\out" does not
            // match "c:\output\x". Case is ignored, and an empty Path means the current directory.
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(this.Path) ? "." : this.Path).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(target).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}

/*
 * Opens a mail database file through a Domino connection and yields one Mail for each document in
 * its ($All) view. The hash is taken from the file contents at construction.
 */
using System;
using System.Collections.Generic;
using SydeNo.Messages.Lotus;
using Domino;

namespace SydeNo.Messages.Lotus
{
    public class NSF : MessageBase
    {
        public NSF(string thePath, string theLogicalPath)
        {
            SourcePath = thePath;
            LogicalPath = theLogicalPath;
            base.Init();
            _HashCode = Common.Security.Hash.File(thePath);
        }

        public override IEnumerator<MessageBase> GetEnumerator()
        {
            Connection c = null;
            NotesDatabase db = null;

            try
            {                
                c = new Connection();
                c.Start();
                // Any earlier registration of the same path is removed before the path is added
                // again.
                c.Remove(SourcePath);
                db = c.Add(SourcePath);
            }
            catch (Exception ex)
            {
                if (c != null) c.Remove(SourcePath);
                AfterFoundOneError(
                    string.Format("Can not open this nsf file: [{0}]. Error message is: {1}", SourcePath, ex.Message)
                );
                yield break;
            }

            NotesView view = db.GetView("($All)");
            if (view == null)
            {
                c.Remove(SourcePath);
                AfterFoundOneError(
                    string.Format("Can not open ($All) view in nsf file: {0}", SourcePath)
                );
                yield break;
            }

            // The document loop sits outside the try above because C# does not allow yield return
            // inside a try block that has a catch clause; its own try has only a finally.
            NotesDocument doc = null;
            try
            {
                for (int i = 1; i <= view.EntryCount; i++)
                {
                    if (i == 1) doc = view.GetFirstDocument();
                    else doc = view.GetNextDocument(doc);
                    yield return new Mail(doc, SourcePath, LogicalPath);
                }
            }
            finally
            {
                // Also reached when the caller stops early or a document read throws.
                c.Remove(SourcePath);
            }
            yield break;
        }
    }
}

/*
 * Tests the Lotus Notes mail source. One test writes a database through the Domino connection with
 * two documents and logs off. It then opens the file through MessageBase.Create and checks the
 * fields each Mail exposes, including its attachment as a child message. The other two tests hand
 * single unsaved documents to Mail's static helpers to pin how item values become strings and
 * dates.
 */
using System;
using System.IO;
using System.Linq;
using Domino;
using SydeNo.Messages;
using SydeNo.Messages.Lotus;
using Xunit;

namespace SydeNo.Tests
{
    public class LotusTests
    {
        // L9: verify, create an NSF from the n7.nsf template, and read its mails as the scan walks them.
        [Fact]
        public void VerifyCreateAndReadNsf()
        {
            Assert.True(Connection.Verify(""));

            string dir = Fresh.NewDir();
            string nsf = Path.Combine(dir, "mail.nsf"), file = Path.Combine(dir, "note.txt");
            File.WriteAllText(file, "attached text");

            Connection c = new Connection();
            c.Start();
            NotesDatabase db = c.Create(nsf);
            NotesDocument doc = db.CreateDocument();
            doc.ReplaceItemValue("Subject", "First mail");
            doc.ReplaceItemValue("From", "ann@example.com");
            // SendTo holds two addresses, but TO is expected to be bob alone, because GetStringBy
            // takes only the first array element.
            doc.ReplaceItemValue("SendTo", new[] { "bob@example.com", "cy@example.com" });
            // PostedDate is given as a one-element array and DeliveredDate as a plain DateTime, so
            // the scan is run on both shapes that GetDateBy accepts.
            doc.ReplaceItemValue("PostedDate", new object[] { new DateTime(2020, 1, 2, 3, 4, 5) });
            doc.ReplaceItemValue("DeliveredDate", new DateTime(2020, 1, 3));
            doc.ReplaceItemValue("Body", "Hello Bob");
            // Embeds the text file written above; it should come back as this mail's only child.
            doc.CreateRichTextItem("Files").EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", file, null);
            doc.Save(true, false);
            // This document has nothing but a Subject, so it yields the empty cases: no
            // attachments and a TimeSent of DateTime.MinValue.
            doc = db.CreateDocument();
            doc.ReplaceItemValue("Subject", "Second mail");
            doc.Save(true, false);
            c.Logoff();

            MessageBase source = MessageBase.Create(nsf);
            Assert.IsType<NSF>(source);
            Mail[] mails = source.Cast<Mail>().ToArray();
            // The scan is expected to yield the documents in the order they were saved.
            Assert.Equal(new[] { "First mail", "Second mail" }, mails.Select(m => m.Subject));
            Mail first = mails[0];
            Assert.Equal("ann@example.com", first.FROM);
            Assert.Equal("bob@example.com", first.TO);
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), first.TimeSent);
            Assert.Equal(new DateTime(2020, 1, 3), first.TimeReceived);
            Assert.Equal("Hello Bob", first.Body);
            Assert.Equal(1, first.AttachmentCount);
            // The names stay readable once the count is known.
            Assert.Equal(";note.txt", first.AttachmentNameList);
            Assert.Equal(0, mails[1].AttachmentCount);
            Assert.Equal(DateTime.MinValue, mails[1].TimeSent);

            // Single() fails unless the mail enumerates exactly one child. That child's SourcePath
            // must hold the embedded text.
            MessageBase child = first.Single();
            Assert.EndsWith(@"\note.txt", child.LogicalPath);
            Assert.Equal("attached text", File.ReadAllText(child.SourcePath));
            Directory.Delete(dir, true);
        }

        static NotesDocument NewDocument()
        {
            // These documents come from a database opened apart from the connection used above,
            // and none of them is saved.
            return new NotesSession().GetDatabase("", "none.nsf", false).CreateDocument();
        }

        // Notes values come as arrays (first element taken) or as plain strings; a missing item is "".
        [Fact]
        public void GetStringByTakesFirstValueOrString()
        {
            NotesDocument doc = NewDocument();
            doc.ReplaceItemValue("List", new object[] { "a", "b" });
            // An empty array is expected to give "", the same as a missing item.
            doc.ReplaceItemValue("Empty", new object[0]);
            doc.ReplaceItemValue("Text", "plain");
            Assert.Equal("a", Mail.GetStringBy(doc, "List"));
            Assert.Equal("", Mail.GetStringBy(doc, "Empty"));
            Assert.Equal("plain", Mail.GetStringBy(doc, "Text"));
            Assert.Equal("", Mail.GetStringBy(doc, "Missing"));
        }

        // Only a DateTime (alone or first in an array) is a date; anything else is DateTime.MinValue.
        [Fact]
        public void GetDateByAcceptsOnlyDates()
        {
            DateTime when = new DateTime(2021, 5, 6);
            NotesDocument doc = NewDocument();
            doc.ReplaceItemValue("List", new object[] { when });
            doc.ReplaceItemValue("Date", when);
            // A date written as text is rejected even inside an array, so GetDateBy does no
            // parsing.
            doc.ReplaceItemValue("Text", new object[] { "2021-05-06" });
            Assert.Equal(when, Mail.GetDateBy(doc, "List"));
            Assert.Equal(when, Mail.GetDateBy(doc, "Date"));
            Assert.Equal(DateTime.MinValue, Mail.GetDateBy(doc, "Text"));
            Assert.Equal(DateTime.MinValue, Mail.GetDateBy(doc, "Missing"));
        }
    }
}

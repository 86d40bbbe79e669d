using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MsgKit;
using Redemption;
using SydeNo.Messages;
using Xunit;
using Profile = SydeNo.Outlook.Profile;

namespace SydeNo.Tests
{
    public class OutlookTests : IDisposable
    {
        readonly string dir = Fresh.NewDir();

        public OutlookTests()
        {
            Environment.SetEnvironmentVariable("SYDENO_MAPI_PROFILES", Path.Combine(dir, "profiles"));
            Outlook.Connection.Instance = null;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        string ProfileFile(string name)
        {
            return Path.Combine(dir, "profiles", name + ".profile");
        }

        // A .msg file written by MsgKit: Bob to Ann.
        string MakeMsg(string subject)
        {
            string path = Path.Combine(dir, subject + ".msg");
            using (Email email = new Email(new Sender("bob@example.com", "Bob"), subject))
            {
                email.Recipients.AddTo("ann@example.com", "Ann");
                email.BodyText = "Hello Ann";
                email.Save(path);
            }
            return path;
        }

        // A PST holding that mail in Inbox\Projects, made through the program's connection.
        string MakePst(string name, string subject, bool unread = false)
        {
            string path = Path.Combine(dir, name + ".pst");
            RDOPstStore store = Outlook.Connection.Instance.Add(path, true);
            RDOMail mail = store.IPMRootFolder.Folders.Add("Inbox").Folders.Add("Projects").Items.Add("IPM.Note");
            Outlook.Connection.GetBy(MakeMsg(subject)).CopyTo(mail);
            mail.UnRead = unread;
            mail.Save();
            Outlook.Connection.Instance.Remove(path);
            return path;
        }

        // Everything beneath a message, down to the mails (their attachments left closed).
        static IEnumerable<MessageBase> Walk(MessageBase message)
        {
            foreach (MessageBase one in message)
            {
                yield return one;
                if (!(one is RDO))
                    foreach (MessageBase below in Walk(one))
                        yield return below;
            }
        }

        // L8: profiles are made, listed, cleared of stores whose file is gone, deleted, and shown
        // as a folder tree.
        [Fact]
        public void ProfilesAndTheirFolderTree()
        {
            string pst = MakePst("mail", "Report");
            Profile.CreateProfile("Work");
            Profile.CreateProfile("WORK");
            Profile.CreateProfile("Old");
            File.WriteAllLines(ProfileFile("Work"), new[] { pst, Path.Combine(dir, "gone.pst") });
            Assert.Equal(new[] { "ForSydeNoOnly", "Old", "Work" }, Profile.ProfileList());

            Profile.ClearUp();
            Assert.Equal(new[] { pst }, File.ReadAllLines(ProfileFile("Work")));
            Profile.DeleteProfile("Old");
            Assert.Equal(new[] { "ForSydeNoOnly", "Work" }, Profile.ProfileList());

            System.Windows.Forms.TreeView tree = new System.Windows.Forms.TreeView();
            Outlook.TreeView.DisplayFolder(ref tree, "Work");
            System.Windows.Forms.TreeNode store = tree.Nodes[0].Nodes.Cast<System.Windows.Forms.TreeNode>().Single();
            Assert.Equal("mail", store.Text);
            Assert.Equal("Inbox(0)", store.Nodes[0].Text);
            Assert.Equal("Projects(1)", store.Nodes[0].Nodes[0].Text);
            Assert.Equal("OutlookProfile://Work/mail/Inbox/Projects", store.Nodes[0].Nodes[0].Tag);
        }

        // L1: a PST file and an Outlook profile are walked down to their mails.
        [Fact]
        public void PstAndProfileAreWalkedToTheirMails()
        {
            string pst = MakePst("mail", "Report");
            MessageBase source = MessageBase.Create(pst);
            Assert.IsType<PST>(source);
            RDO mail = Walk(source).OfType<RDO>().Single();
            Assert.Equal("Report", mail.Subject);
            Assert.Equal("Bob <bob@example.com>", mail.FROM);
            Assert.Equal("Ann <ann@example.com>", mail.TO);
            Assert.Equal(@"Inbox\Projects", mail.Folder);

            Profile.CreateProfile("Work");
            File.WriteAllLines(ProfileFile("Work"), new[] { pst, MakePst("other", "Memo") });
            Assert.Equal(new[] { "Report", "Memo" }, Walk(MessageBase.Create("OutlookProfile://Work")).OfType<RDO>().Select(m => m.Subject));
        }

        // A profile path naming a store walks that store only, not one whose name begins its name.
        [Fact]
        public void ProfilePathNamingAStoreWalksThatStoreOnly()
        {
            Profile.CreateProfile("Work");
            File.WriteAllLines(ProfileFile("Work"), new[] { MakePst("mail", "Report"), MakePst("other", "Memo"), MakePst("otherArchive", "Old") });
            Assert.Equal(new[] { "Old" }, Walk(MessageBase.Create("OutlookProfile://Work/OtherArchive/Inbox")).OfType<RDO>().Select(m => m.Subject));
        }

        // L2: a mail is copied into a new PST, in a folder path that mirrors the source's.
        [Fact]
        public void MailIsCopiedIntoANewPstUnderItsFolderPath()
        {
            RDO mail = Walk(MessageBase.Create(MakePst("mail", "Report"))).OfType<RDO>().Single();
            Output.PST output = new Output.PST { Path = dir, Name = "backup.pst" };
            output.Export(mail);
            output.Clear();
            Assert.Equal("Finished", mail.Status);
            Assert.Equal(1, output.MessageCount);

            RDO copy = Walk(MessageBase.Create(output.FullName)).OfType<RDO>().Single();
            Assert.Equal("Report", copy.Subject);
            Assert.Equal("Ann <ann@example.com>", copy.TO);
            Assert.Equal(@"Inbox\Projects", copy.Folder);
        }

        // An unread mail is copied too, and stays unread.
        [Fact]
        public void UnreadMailIsCopiedAndStaysUnread()
        {
            RDO mail = Walk(MessageBase.Create(MakePst("mail", "Report", true))).OfType<RDO>().Single();
            Output.PST output = new Output.PST { Path = dir, Name = "backup.pst" };
            output.Export(mail);
            output.Clear();
            Assert.True(Walk(MessageBase.Create(output.FullName)).OfType<RDO>().Single().UnRead);
        }

        // A mail read from a .msg file has no folder: RDO.Folder is empty, and its PST copy goes
        // to SydeNoFolder.
        [Fact]
        public void MsgFileMailHasNoFolderAndIsCopiedToSydeNoFolder()
        {
            RDO mail = (RDO)MessageBase.Create(MakeMsg("Loose"));
            Assert.Equal("", mail.Folder);
            Output.PST output = new Output.PST { Path = dir, Name = "backup.pst" };
            output.Export(mail);
            output.Clear();
            Assert.Equal("SydeNoFolder", Walk(MessageBase.Create(output.FullName)).OfType<RDO>().Single().Folder);
        }

        // A store file over 2 GB keeps its whole size.
        [Fact]
        public void StoreFileOver2GBKeepsItsSize()
        {
            string path = Path.Combine(dir, "big.pst");
            using (FileStream file = File.Create(path))
                file.SetLength(3L << 30);
            MessageBase big = new MessageBase { SourcePath = path };
            big.Init();
            Assert.Equal(3L << 30, big.FileSize);
        }

        // A logon that fails leaves no session, so the next use of the connection logs on again
        // and the store is added to the default profile.
        [Fact]
        public void FailedLogonIsTriedAgain()
        {
            File.WriteAllText(Path.Combine(dir, "profiles"), "");
            Assert.NotNull(Outlook.Connection.Instance);
            File.Delete(Path.Combine(dir, "profiles"));
            string pst = Path.Combine(dir, "backup.pst");
            Outlook.Connection.Instance.Add(pst, true);
            Assert.Equal(pst, File.ReadAllLines(ProfileFile("ForSydeNoOnly")).Single().Split('\t')[0]);
            Outlook.Connection.Instance.Remove(pst);
        }

        // A store that ClearUp detached is attached again by the next Add of its file.
        [Fact]
        public void StoreClearedUpIsAttachedAgain()
        {
            string pst = Path.Combine(dir, "backup.pst");
            Outlook.Connection.Instance.Add(pst, true);
            Outlook.Connection.Instance.ClearUp();
            RDOPstStore store = Outlook.Connection.Instance.Add(pst, true);
            Assert.Contains(store, Outlook.Connection.Instance.StoreList.Cast<RDOStore>());
            Outlook.Connection.Instance.Remove(pst);
        }

        // The first available profile: the default one (even ForSydeNoOnly), else the first not
        // named ForSydeNoOnly, else none.
        [Fact]
        public void FirstAvailableProfile()
        {
            Profile.CreateProfile("ForSydeNoOnly");
            Assert.Equal("", Profile.GetFirstAvailableProfile());
            Profile.CreateProfile("Work");
            Assert.Equal("Work", Profile.GetFirstAvailableProfile());
            File.WriteAllText(Path.Combine(dir, "profiles", "Default"), "ForSydeNoOnly");
            Assert.Equal("ForSydeNoOnly", Profile.GetFirstAvailableProfile());
        }
    }
}

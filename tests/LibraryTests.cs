/*
 * Exercises the library layer directly: harvesting addresses into an Access project, reading them
 * back, group operations and exports, sending over SMTP, web login and link queuing, the self
 * check, and parsing helpers. Tests that touch the database begin with UseAccess, which points the
 * shared connection settings at a new project file, resets the licence to trial and replaces the
 * scan queue, because these are static and would otherwise carry over between tests. Two small
 * loopback servers, Web for HTTP and SmtpSink for SMTP, answer in the library's place. Tests point
 * the library's settings at their ports, then assert on what the servers recorded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common.License;
using Dashboard;
using SydeNo.Database;
using SydeNo.Iterating;
using SydeNo.Mailing;
using SydeNo.Messages;
using SydeNo.Messages.Web;
using Xunit;
using static SydeNo.Tests.Fresh;
using AccessConnection = SydeNo.Database.Access.Connection;
using ConnectionBase = SydeNo.Database.ConnectionBase;
using Group = SydeNo.Mailing.Group;
using MailAddress = SydeNo.Mailing.EmailAddress;
using FoundAddress = SydeNo.Messages.EmailAddress;

namespace SydeNo.Tests
{
    /// <summary>
    /// Each fact builds its own folders and data. Statics such as Base.CurrentLicense,
    /// Queue.Instance and the connection settings are shared, so a fact that needs another licence
    /// sets it after UseAccess.
    /// </summary>
    public class LibraryTests
    {
        // A new Access project, no licence (Trial), and the scan queue as Program sets it up.
        static string UseAccess()
        {
            // Gives a new temp folder with a project.mdb connection string and a cleared cached
            // Access connection, initialized before anything is saved.
            string dir = Fresh.UseAccess();
            // A Base with no LicenseType set is what the later checks treat as the trial edition.
            Base.CurrentLicense = new Base();
            // A new queue, so items enqueued by an earlier test are not counted here.
            Queue.Instance = new Queue();
            return dir;
        }

        /// <summary>
        /// Overwrites any file of that name and returns the full path, so the result can go
        /// straight to MessageBase.Create.
        /// </summary>
        static string Write(string dir, string name, string text)
        {
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, text);
            return file;
        }

        // A message with addresses in a text file, saved and harvested.
        static MessageBase Harvest(string dir, string name, string text)
        {
            // The text file becomes a message whose LogicalPath and TimeLastCheck are later
            // compared with what the address queries return.
            MessageBase message = MessageBase.Create(Write(dir, name, text));
            // The message is saved first; only then are the addresses found in it stored against
            // it.
            message.Save();
            SydeNo.Database.EmailAddress.Instance.Save(message);
            return message;
        }

        static List<string> Column(DataTable table)
        {
            // Takes the first column of every row as text, so a DBNull cell comes back as an empty
            // string.
            return table.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        }

        // One request as the test server read it; SetCookie is sent back with the answer.
        class Request
        {
            /// <summary>
            /// Cookie starts as "" so the answer callback can search it even when no Cookie header
            /// came. A SetCookie left null means no Set-Cookie header is written.
            /// </summary>
            public string Method, Path, Body, UserAgent, Cookie = "", SetCookie;
            /// <summary>
            /// Lets an answer build absolute links back to this same server.
            /// </summary>
            public int Port;
        }

        // An HTTP server on 127.0.0.1 (port chosen by the OS), one connection at a time, on a
        // plain TcpListener; it closes itself after 30 seconds.
        class Web : IDisposable
        {
            /// <summary>
            /// Port 0 lets the OS pick a free port; the real one is read from LocalEndpoint after
            /// Start.
            /// </summary>
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Kept in a field so the timer lives with the server. When it fires it stops the
            /// listener, which ends the accept loop even if a test never disposes the server.
            /// </summary>
            Timer stop;
            public string Url;
            /// <summary>
            /// One summary line per request, "method path body user-agent", added under a lock on
            /// the server thread.
            /// </summary>
            public List<string> Requests = new List<string>();

            public Web(Func<Request, string> answer)
            {
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                Url = "http://127.0.0.1:" + port + "/";
                // Fires once, 30 seconds on, and is not repeated.
                stop = new Timer(delegate { Dispose(); }, null, 30000, Timeout.Infinite);
                // A background thread, so an unfinished accept loop cannot keep the test process
                // alive.
                new Thread(delegate ()
                {
                    // Stopping the listener makes AcceptTcpClient throw. The empty catch turns
                    // that into a quiet end of the thread.
                    try
                    {
                        // Serves one client at a time. Each answer says Connection: close and the
                        // client is disposed before the next accept.
                        while (true)
                        {
                            using (TcpClient client = listener.AcceptTcpClient())
                            {
                                NetworkStream stream = client.GetStream();
                                Request r = new Request { Port = port };
                                // The request line, such as "GET /page.html HTTP/1.1", splits into
                                // method, target and protocol.
                                string[] first = ReadLine(stream).Split(' ');
                                r.Method = first[0];
                                r.Path = new Uri(new Uri(Url), first[1]).AbsolutePath;
                                int length = 0;
                                // Headers run until the blank line. ReadLine also gives "" at end
                                // of stream, so a closed connection ends the loop as well.
                                for (string line = ReadLine(stream); line != ""; line = ReadLine(stream))
                                {
                                    // The name is lower-cased so header matching ignores case. The
                                    // value is everything after the first colon, trimmed.
                                    string name = line.Substring(0, line.IndexOf(':')).ToLower(), value = line.Substring(line.IndexOf(':') + 1).Trim();
                                    if (name == "content-length") length = int.Parse(value);
                                    if (name == "user-agent") r.UserAgent = value;
                                    if (name == "cookie") r.Cookie = value;
                                }
                                // Without a Content-Length the length stays 0 and the body is
                                // empty. The read loop repeats because one Read may return fewer
                                // bytes than asked.
                                byte[] body = new byte[length];
                                for (int read = 0; read < length; ) read += stream.Read(body, read, length - read);
                                r.Body = Encoding.UTF8.GetString(body);
                                lock (Requests) Requests.Add(r.Method + " " + r.Path + " " + r.Body + " " + r.UserAgent);
                                // The answer is built after the request is recorded, and may set
                                // r.SetCookie, which the head below then includes.
                                byte[] bytes = Encoding.UTF8.GetBytes(answer(r));
                                // Content-Length counts the UTF-8 bytes, not the characters, so
                                // non-ASCII answers are still framed correctly.
                                string head = "HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nConnection: close\r\nContent-Length: " + bytes.Length + "\r\n"
                                    + (r.SetCookie == null ? "" : "Set-Cookie: " + r.SetCookie + "\r\n") + "\r\n";
                                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                                stream.Write(headBytes, 0, headBytes.Length);
                                stream.Write(bytes, 0, bytes.Length);
                            }
                        }
                    }
                    catch { }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Reads a byte at a time so nothing past the headers is consumed. A buffering reader
            /// could swallow the start of the body. It stops at LF or end of stream (-1) and drops
            /// CR, so "Host: x\r\n" gives "Host: x".
            /// </summary>
            static string ReadLine(NetworkStream stream)
            {
                StringBuilder line = new StringBuilder();
                for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
                    if (b != '\r') line.Append((char)b);
                return line.ToString();
            }

            public void Dispose()
            {
                // Both the timer and a using block can call Dispose, so a second Stop or a failed
                // one is swallowed.
                try { listener.Stop(); } catch { }
            }
        }

        // An SMTP sink on 127.0.0.1 that records each accepted mail's recipients and data; it
        // stops itself after 30 seconds.
        class SmtpSink : IDisposable
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            Timer stop;
            public int Port;
            /// <summary>
            /// Each entry pairs the RCPT TO recipients of one mail, in the order sent, with its
            /// DATA text up to the lone "." line.
            /// </summary>
            public List<KeyValuePair<List<string>, string>> Mails = new List<KeyValuePair<List<string>, string>>();

            public SmtpSink()
            {
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                stop = new Timer(delegate { Dispose(); }, null, 30000, Timeout.Infinite);
                new Thread(delegate ()
                {
                    try
                    {
                        // Sessions are served one after another on this background thread until
                        // the listener is stopped.
                        while (true)
                            using (TcpClient client = listener.AcceptTcpClient())
                                Serve(client);
                    }
                    catch { }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// A minimal SMTP dialogue. It greets with 220 and answers 354 to DATA and 221 to QUIT.
            /// Every other line, and the end of DATA, gets "250 ok".
            /// </summary>
            void Serve(TcpClient client)
            {
                // After 10 seconds without input, ReadLine throws, so a client that stops talking
                // cannot hold the sink forever.
                client.ReceiveTimeout = 10000;
                StreamReader reader = new StreamReader(client.GetStream());
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 sink");
                List<string> to = new List<string>();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Only the verb is matched upper-cased; the address is cut from the original
                    // line, so its case is kept.
                    string verb = line.ToUpper();
                    if (verb.StartsWith("RCPT TO:")) to.Add(line.Substring(8).Trim(' ', '<', '>'));
                    if (verb == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        StringBuilder data = new StringBuilder();
                        while ((line = reader.ReadLine()) != ".") data.AppendLine(line);
                        // Locked because the test thread reads Mails while this thread adds to it.
                        lock (Mails) Mails.Add(new KeyValuePair<List<string>, string>(to, data.ToString()));
                        // A new list for the next mail on the same connection; the one just stored
                        // keeps its recipients.
                        to = new List<string>();
                    }
                    if (verb == "QUIT") { writer.WriteLine("221 bye"); return; }
                    // After DATA, this is the reply that accepts the message.
                    writer.WriteLine("250 ok");
                }
            }

            public void Dispose()
            {
                try { listener.Stop(); } catch { }
            }
        }

        // L1: the e-mail search worker walks queued folders and harvests their addresses; Lite
        // refuses an .msg child, and the trial stops children after 30 messages.
        [Fact]
        public void EmailSearcherHarvestsWithinLicenceRules()
        {
            string dir = UseAccess();
            // Set after UseAccess, which has just reset the licence to trial.
            Base.CurrentLicense = new Base { LicenseType = "Lite" };
            string first = Path.Combine(dir, "first");
            string second = Path.Combine(dir, "second");
            Directory.CreateDirectory(first);
            Directory.CreateDirectory(second);
            Write(first, "a.txt", "Write to Ann <ann@first.test>.");
            // Not a real message; the refusal expected below comes by the .msg extension, as in
            // LicensedSourceByEdition.
            Write(first, "b.msg", "not read");
            // Forty files are more than enough to reach the 30-message cap.
            for (int i = 0; i < 40; i++)
                Write(second, i + ".txt", "user" + i + "@second.test");
            // An empty string back means the folder was queued without an error.
            Assert.Equal("", Queue.Instance.EnQueueFileOrDirctory(first));
            Assert.Equal("", Queue.Instance.EnQueueFileOrDirctory(second));

            List<string> errors = new List<string>();
            ManualResetEvent stopped = new ManualResetEvent(false);
            // A static limit, set before the manager is created and started.
            CollectorManager.MaxiumCollectorNumber = 1;
            CollectorManager manager = new CollectorManager();
            manager.CurrentJobType = CollectorManager.JobType.EmailSearcher;
            manager.AfterMetOneMessage += delegate { };
            // Errors arrive from the worker side, so the list is locked while adding.
            manager.AfterGotOneError += delegate (string e) { lock (errors) errors.Add(e); };
            manager.AfterStopped += delegate { stopped.Set(); };
            manager.Start();
            // AfterStopped is awaited on an event for up to 60 seconds, rather than by pumping UI
            // messages as Fresh.WaitForStop does.
            Assert.True(stopped.WaitOne(60000));
            manager.Enabled = false;

            Assert.Contains("Can not process this file type in Lite version, " + Path.Combine(first, "b.msg"), errors);
            Assert.Contains("This is a trial version, only 30 messages can be processed.", errors);
            // first, a.txt, second and 28 of its files make 31 messages.
            Assert.Equal(29, SydeNo.Database.EmailAddress.UniqueEmailNumber());
            // Ann's address is one of the 29: Ann plus 28 from the second folder.
            Assert.Contains("ann@first.test", Column(SydeNo.Database.EmailAddress.UniqueEmailList().Tables[0]));
        }

        // L3: addresses harvested from messages are read back as a unique list, with location,
        // counted, with the messages they are in, and with the time first found.
        [Fact]
        public void HarvestedAddressesReadBack()
        {
            string dir = UseAccess();
            MessageBase one = Harvest(dir, "one.txt", "From: Bob@Mail.test, cc: carol@mail.test. bob@mail.test");
            Harvest(dir, "two.txt", "bob@mail.test");

            // Sorted first, because the order of the unique list is not part of what is checked.
            Assert.Equal(new[] { "bob@mail.test", "carol@mail.test" }, Column(SydeNo.Database.EmailAddress.UniqueEmailList().Tables[0]).OrderBy(a => a));
            Assert.Equal(2, SydeNo.Database.EmailAddress.UniqueEmailNumber());
            // The argument caps the unique list, here at one row.
            Assert.Single(SydeNo.Database.EmailAddress.UniqueEmailList(1).Tables[0].Rows);
            DataTable located = SydeNo.Database.EmailAddress.EmailListwithLocation().Tables[0];
            // Column 0 holds the address and column 1 the LogicalPath of a message it was found
            // in.
            Assert.Contains(located.Rows.Cast<DataRow>(), r => r[0].ToString() == "carol@mail.test" && r[1].ToString() == one.LogicalPath);
            // Two rows for bob, one per message, even though he appears twice in one.txt.
            Assert.Equal(2, MailAddress.GetReferBy("bob@mail.test").Rows.Count);
            // Compared as default-formatted strings, which print no fractions of a second.
            Assert.Equal(one.TimeLastCheck.ToString(), SydeNo.Database.EmailAddress.GetTimeFoundby("bob@mail.test").ToString());
        }

        // L4: Default is filled from the harvested addresses; groups are copied, searched, split,
        // cut to a top, renamed, excluded, merged, emptied and deduplicated.
        [Fact]
        public void GroupOperations()
        {
            string dir = UseAccess();
            // Two addresses at a.test and two at b.test.
            Harvest(dir, "list.txt", "ann@a.test bob@b.test cy@b.test dan@a.test");
            Group.Synchronize();
            // A second Synchronize adds nothing; Default stays at four.
            Group.Synchronize();
            Assert.Equal(4, Group.GetBy("Default").Count);

            Group.Copy("Default", "All");
            // Copying again onto an existing group leaves four, not eight.
            Group.Copy("Default", "All");
            Assert.Equal(4, Group.GetBy("All").Count);
            // The suffix "@B.test" matches regardless of case, so bob and cy land in the new group
            // "B".
            Group.SearchEndWith("All", "B", "@B.test");
            // Only ann begins with "AN"; dan merely contains it.
            Group.SearchBeginWith("All", "Ann", "AN");
            Group.Search("All", "Y", "y@");
            Assert.Equal(new[] { "bob@b.test", "cy@b.test" }, Group.GetBy("B"));
            Assert.Equal(new[] { "ann@a.test" }, Group.GetBy("Ann"));
            Assert.Equal(new[] { "cy@b.test" }, Group.GetBy("Y"));
            // Four addresses split by three give "01 part All" with three and "02 part All" with
            // one.
            Group.Split("All", 3);
            Assert.Equal(3, Group.GetBy("01 part All").Count);
            Assert.Single(Group.GetBy("02 part All"));
            Group.Top("All", "Two", 2);
            Assert.Equal(2, Group.GetBy("Two").Count);

            Group.ReName("B", "Bees");
            // Default still holds its four addresses after a rename to Other is asked for, as the
            // next asserts show.
            Group.ReName("Default", "Other");
            Assert.Equal(2, Group.GetBy("Bees").Count);
            Assert.Equal(4, Group.GetBy("Default").Count);
            // Removing Bees (bob, cy) from All leaves ann and dan.
            Group.Exlcude("All", "Bees");
            Assert.Equal(2, Group.GetBy("All").Count);
            // Merging Y adds cy (ann, dan, cy); removing ann then leaves two.
            Group.Merge("All", "Y");
            Group.Remove("ann@a.test", "All");
            Assert.Equal(2, Group.GetBy("All").Count);
            // The rows are counted straight from the table, so the upper-case copy of cy shows as
            // a third row. Deduplicate treats it as the same address and brings the count back to
            // two.
            Group.CopyInto("CY@b.test", "All");
            Assert.Equal(3, SydeNo.Database.EMailGroup.GetEmailListBy("All").Rows.Count);
            Group.Deduplicate("All");
            Assert.Equal(2, SydeNo.Database.EMailGroup.GetEmailListBy("All").Rows.Count);
            // A name whose backup name passes 100 characters keeps its addresses too.
            string longName = new string('g', 60);
            Group.Copy("All", longName);
            Group.Deduplicate(longName);
            Assert.Equal(2, Group.GetBy(longName).Count);
            Group.Delete("Two");
            Assert.DoesNotContain("Two", Column(Group.List()));
        }

        // L4: exports without a licence give the header and three rows; the clipboard carries a
        // group out and addresses in.
        [Fact]
        public void GroupExports()
        {
            string dir = UseAccess();
            // Five addresses, so the three-row trial cap below cuts real rows.
            Harvest(dir, "list.txt", "a1@x.test a2@x.test a3@x.test a4@x.test a5@x.test");
            Group.Synchronize();
            string all = Path.Combine(dir, "all.csv"), located = Path.Combine(dir, "located.csv"), top = Path.Combine(dir, "top.csv");
            // Header plus three rows makes four lines, though Default holds five addresses.
            Group.Export(all, false);
            Group.Export(located, true);
            // A top of two gives the header and two rows.
            Group.Export(top, 2);
            Assert.Equal(4, File.ReadAllLines(all).Length);
            Assert.Equal("E-mail Address", File.ReadAllLines(all)[0]);
            Assert.Equal("E-mail Address,LOCATION", File.ReadAllLines(located)[0]);
            // The folder prefix is stripped, so the location column is checked to end in the
            // source file's name.
            Assert.EndsWith(",list.txt", File.ReadAllLines(located)[1].Replace(dir + Path.DirectorySeparatorChar, ""));
            Assert.Equal(3, File.ReadAllLines(top).Length);
            // A value holding the separator is quoted; a tab-separated row keeps its empty first
            // and last fields.
            DataTable table = new DataTable();
            table.Columns.Add("A");
            table.Columns.Add("B");
            table.Columns.Add("C");
            // Empty first and last cells test that separators are still written around them.
            table.Rows.Add("", "Smith, Ann", "");
            string comma = Path.Combine(dir, "comma.csv"), tab = Path.Combine(dir, "tab.txt");
            SydeNo.Database.CSV.Base.DataTable2CSV(table, comma, ",");
            SydeNo.Database.CSV.Base.DataTable2CSV(table, tab, "\t");
            // With a comma separator, the value holding a comma is quoted.
            Assert.Equal(",\"Smith, Ann\",", File.ReadAllLines(comma)[1]);
            // With a tab separator, the same value has no tab in it and stays unquoted.
            Assert.Equal("\tSmith, Ann\t", File.ReadAllLines(tab)[1]);
            string one = Path.Combine(dir, "one.csv");
            Assert.EndsWith(". It is trial version, only first 3 email address can be exported", Group.Export("Default", one));
            // This export writes its own "ADDRESS" header, not the "E-mail Address" header above.
            Assert.Equal(new[] { "ADDRESS", "a1@x.test", "a2@x.test", "a3@x.test" }, File.ReadAllLines(one));

            // Three separators in the text, in line with the three-address trial cap.
            Assert.Equal(3, Group.ExportToClipboard("Default").Split(';').Length - 1);
            Group.ImportFromClipboard("Pasted", "Copy: <Ed@y.test>; fay@y.test");
            Assert.Equal(new[] { "ed@y.test", "fay@y.test" }, Group.GetBy("Pasted"));
        }

        // L5: a task sends its message to a group over SMTP, in one Bcc mail or one mail each.
        [Fact]
        public void TaskSendsToGroupBySmtp()
        {
            UseAccess();
            // CopyInto fills "Friends" from nothing; no group is created beforehand.
            Group.CopyInto("ann@a.test", "Friends");
            Group.CopyInto("bob@b.test", "Friends");
            using (SmtpSink sink = new SmtpSink())
            {
                Task task = new Task();
                // RequireSSL=False keeps the dialogue plain, which is all the sink speaks.
                task.EmailServer = new SMTPServer("ServerName=127.0.0.1;UserName=me@here.test;Password=pw;Port=" + sink.Port + ";RequireSSL=False");
                task.EmailAddressTo = "me@here.test";
                task.BccGroupName = "Friends";
                task.Message.Subject = "News";
                task.Message.Body = "Hello";
                // With the default Bcc sending, this gives one mail whose recipients are the To
                // address followed by the group.
                task.Run();
                // With Bcc off, the second run sends one mail per group member.
                task.SendByBcc = false;
                task.Run();

                // One Bcc mail and two single mails.
                Assert.Equal(3, sink.Mails.Count);
                Assert.Equal(new[] { "me@here.test", "ann@a.test", "bob@b.test" }, sink.Mails[0].Key);
                // Bcc recipients appear only in RCPT TO, never in the mail text.
                Assert.DoesNotContain("ann@a.test", sink.Mails[0].Value);
                Assert.Contains("Subject: News", sink.Mails[0].Value);
                Assert.Equal(new[] { "ann@a.test" }, sink.Mails[1].Key);
                Assert.Equal(new[] { "bob@b.test" }, sink.Mails[2].Key);
            }
        }

        // L6: pages behind a stored form login are downloaded after one login post, their links
        // are found and queued, and the proxy test times a download.
        [Fact]
        public void WebPageLogsInAndQueuesLinks()
        {
            UseAccess();
            using (Web web = new Web(request =>
            {
                // Only /login hands out the session cookie. Any other page without it answers with
                // no links.
                if (request.Path == "/login")
                {
                    request.SetCookie = "sid=1; path=/";
                    return "welcome";
                }
                if (request.Cookie.IndexOf("sid=1") < 0)
                    return "please log in";
                return "<a href=\"next.html\">next</a> <a href='http://127.0.0.1:" + request.Port + "/other.htm'>";
            }))
            {
                // The stored login is the URL to post to and the form data to send.
                SydeNo.Database.Login.Save(new SydeNo.Messages.Web.Login { URL = web.Url + "login", PostString = "user=me&pwd=pw" });
                // Building the page downloads it; the stored login is posted first.
                WebPage page = new WebPage(web.Url + "page.html");
                Assert.Equal(new[] { web.Url + "other.htm", web.Url + "next.html" }, page.Links);
                // The login POST is the first request the server saw, ahead of the page itself.
                Assert.StartsWith("POST /login user=me&pwd=pw", web.Requests[0]);
                // Later pages of the site carry the login's cookie without logging in again.
                foreach (string later in new[] { "next.html", "third.html" })
                    Assert.Equal(new[] { web.Url + "other.htm", web.Url + "next.html" }, new WebPage(web.Url + later).Links);
                // Across three pages only one login POST was made.
                Assert.Single(web.Requests, r => r.StartsWith("POST"));

                // Queuing the page queues its two links.
                Queue.Instance.EnQueue(page);
                Assert.Equal(2, Queue.Instance.Count);
                Assert.True(MessageBase.Exists(web.Url + "next.html"));

                ProxyString.TestSite = web.Url + "page.html";
                // A direct download of the test site is timed within 0 to 5.
                Assert.InRange(ProxyString.Test(""), 0, 5);
                Assert.InRange(ProxyString.Test(web.Url.Substring(7).TrimEnd('/')), 0, 5);
            }
            // With the server stopped, the test download fails and gives -1.
            Assert.Equal(-1, ProxyString.Test(""));
        }

        // L10: the self check reports each item and the failure count; a newer published version
        // fails the version check, and the version page is asked with the running version; a
        // machine without Outlook fails the Outlook check.
        [Fact]
        public void SelfCheckReportsEachItem()
        {
            UseAccess();
            // The answer's shape is "v=version;a=link;b=link", with a space-padded second link.
            using (Web web = new Web(request => "v=99.0;a=http://127.0.0.1/new.zip;b= http://127.0.0.1/mirror.zip "))
            {
                LatestVersion.SettingLinkforLatestVersion = web.Url + "latest.txt";
                CheckItemSet.SettingSelfCheckTime = DateTime.MinValue;
                CheckItemSet.Instance = new CheckItemSet();
                List<string> messages = new List<string>();
                // Each report is recorded as "True" or "False" followed by its text.
                CheckItemSet.Instance.ProcessMessage += (message, good) => messages.Add(good + " " + message);
                try { CheckItemSet.Checking(); }
                // Once run, the main window would skip its own first check.
                finally { CheckItemSet.SelfCheckingAlreadyRun = false; }

                // The double space at the end is part of the expected text.
                Assert.Contains("True Checking License: pass. This is a trial version.  ", messages);
                Assert.Contains("True Checking Database connection: pass. Database Type is: Access ", messages);
                Assert.Contains(messages, m => m.StartsWith("False Checking Latest Version: fail. New version is availble at http://127.0.0.1/new.zip. The latest version is 99.0"));
                // No Outlook here: neither its uninstall entry nor Outlook.exe.
                Assert.Contains(messages, m => m.StartsWith("False Checking Microsoft Office Outlook installation: fail") && m.Contains("Microsoft Office Outlook can not be found"));
                // The last report sums up: the version and installation checks fail, two of four.
                Assert.Equal("False Found error(s), 2 of 4", messages.Last());
                // Each recorded line ends with the user agent, so the running version is read from
                // there.
                Assert.EndsWith("SydeNo Version: 3.9.0.0 T", web.Requests[0]);
            }
        }

        // Extract drops trailing periods, cuts what is typed after a popular domain, completes
        // ".co" of one, lower-cases, decodes &#64; and spamspan, and skips repeats and non-addresses.
        [Fact]
        public void ExtractCorrectsAddresses()
        {
            Assert.Equal(new[] { "ann@gmail.com", "bob@yahoo.com", "cy@hotmail.com", "dan@other.test" },
                MailAddress.Extract("ANN@gmail.com. bob@yahoo.com-thanks;cy@hotmail.co dan@other.test not@address ann@gmail.com"));
            // "&#64;" is the HTML character reference for "@".
            Assert.Equal(new[] { "ed@site.test" }, MailAddress.Extract("mail ed&#64;site.test"));
            Assert.Equal(new[] { "fay@site.test" },
                MailAddress.Extract("<span class=\"spamspan\"><span class=\"u\">fay</span> [at] <span class=\"d\">site [dot] test</span></span>"));
            // Null input gives an empty result, not an exception.
            Assert.Empty(MailAddress.Extract(null));
        }

        /// <summary>
        /// A Standard message whose FROM is a plain settable field, so the bounce checks can be fed
        /// any sender.
        /// </summary>
        class Mail : Standard
        {
            public string Sender = "";
            public override string FROM { get { return Sender; } }
        }

        // A bounce is known by its sender or by a delivery failure phrase in its body.
        [Fact]
        public void BouncesByPostmasterSenderOrBody()
        {
            // The sender alone is enough, with no body at all.
            Assert.True(FoundAddress.IsPossibleIncludedBouncedAddress(new Mail { Sender = "MAILER-DAEMON@mx.test" }));
            Assert.True(FoundAddress.IsPossibleIncludedBouncedAddress(new Mail { Sender = "Postmaster@mx.test", Body = "" }));
            Assert.True(FoundAddress.IsPossibleIncludedBouncedAddress(new Mail { Sender = "bob@x.test", Body = "550 User unknown" }));
            // The phrase without "550", in lower case, is not taken as a bounce.
            Assert.False(FoundAddress.IsPossibleIncludedBouncedAddress(new Mail { Sender = "bob@x.test", Body = "user unknown" }));
            // A web page is not taken as a bounce.
            Assert.False(FoundAddress.IsPossibleIncludedBouncedAddress(new WebPage("http://127.0.0.1/")));
        }

        // Links: host part, folder part, href resolution, extension, e-mail domain, search link,
        // and the site list that matches by host.
        [Fact]
        public void UrlHelpers()
        {
            // Scheme and host are lower-cased and the path is dropped.
            Assert.Equal("http://www.site.test", URL.GetBaseURL("HTTP://www.Site.test/a/b.html"));
            // Everything up to and including the last slash is kept.
            Assert.Equal("http://site.test/a/", URL.GetPathOnly("http://site.test/a/b.html"));
            // The relative href resolves against the base; absolute and mailto links are kept as
            // they are, in page order.
            Assert.Equal(new[] { "http://site.test/a/b.html", "http://x.test/c", "mailto:me@x.test" },
                URL.GetURLsByhref("<a href=\"b.html\"> <a href='http://x.test/c'> <a href=\"mailto:me@x.test\">", "http://site.test/a/"));
            // A root-relative href resolves against the host, not the folder.
            Assert.Equal(new[] { "http://site.test/c.html" }, URL.GetURLsByhref("<a href=\"/c.html\">", "http://site.test/a/"));
            Assert.Equal(new[] { "http://x.test/c" }, URL.GetURLsByhttp("see \"http://x.test/c\" now"));
            Assert.False(URL.IsValidURL("http://x.test/<b>"));
            // The extension comes back lower-cased, with the query string dropped.
            Assert.Equal(".pdf", URL.GetExtension("http://x.test/file.PDF?x=1"));
            Assert.Equal("x.test", URL.GetDomainNameBy("me@x.test"));
            // Text with no "@" gives an empty domain.
            Assert.Equal("", URL.GetDomainNameBy("me"));
            // The terms are trimmed, inner spaces become one "+", and the language goes in hl.
            Assert.Equal("http://s.test/search?q=red+shoes&hl=en", URL.GenerateGoogleBy("http://s.test/", "en", "  red  shoes"));

            SydeNo.Messages.Web.List sites = new SydeNo.Messages.Web.List();
            // An empty list lets every site through.
            Assert.True(sites.IsInList("http://any.test/"));
            sites.Add("http://a.test/x.html");
            sites.Add("http://a.test/y.html");
            // Two pages on one host collapse to one entry holding just the scheme and host.
            Assert.Equal("http://a.test", sites.ToString());
            // The host is matched regardless of case.
            Assert.True(sites.IsInList("http://A.test/z"));
            Assert.False(sites.IsInList("http://b.test/z"));
            // An empty list saved and loaded back still allows every site.
            sites.Load(new SydeNo.Messages.Web.List().ToString());
            Assert.True(sites.IsInList("http://b.test/z"));
        }

        // A zip's files are its children; its folder entries are not.
        [Fact]
        public void ZipYieldsFilesNotFolders()
        {
            string zip = Path.Combine(Fresh.NewDir(), "pack.zip");
            using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream output = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(zip)))
            {
                // A folder entry with no data; it must not become a child.
                output.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("sub/"));
                output.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("sub/a.txt"));
                byte[] text = Encoding.ASCII.GetBytes("ann@zip.test");
                output.Write(text, 0, text.Length);
            }
            // Single fails if the folder entry were returned too.
            MessageBase child = MessageBase.Create(zip).Single();
            // The path is the zip's path, a backslash, then the entry name with its own forward
            // slash.
            Assert.Equal(zip + @"\sub/a.txt", child.LogicalPath);
            // SourcePath names a file holding the entry's extracted text.
            Assert.Equal("ann@zip.test", File.ReadAllText(child.SourcePath));
        }

        // Lite refuses the Pro file types; Pro, Enterprise and Trial take all.
        [Fact]
        public void LicensedSourceByEdition()
        {
            Base.CurrentLicense = new Base { LicenseType = "Lite" };
            Assert.False(Dashboard.License.IsLicensedSource("/mail/box.pst"));
            Assert.False(Dashboard.License.IsLicensedSource("/mail/one.msg"));
            // Zip files and names with no extension pass even under Lite.
            Assert.True(Dashboard.License.IsLicensedSource("/mail/all.zip"));
            Assert.True(Dashboard.License.IsLicensedSource("/mail/readme"));
            Base.CurrentLicense = new Base { LicenseType = "Pro" };
            Assert.True(Dashboard.License.IsLicensedSource("/mail/box.pst"));
            // A Base with no edition set, the trial, takes the .nsf type too.
            Base.CurrentLicense = new Base();
            Assert.True(Dashboard.License.IsLicensedSource("/mail/box.nsf"));
        }

        // An older or equal published version passes and keeps the links; a page that cannot be
        // parsed or fetched passes too.
        [Fact]
        public void LatestVersionParsing()
        {
            // A trailing CRLF and a space-padded second link are both tolerated.
            string answer = "v=1.2.3;a=http://127.0.0.1/a.zip;b= http://127.0.0.1/b.zip \r\n";
            // The lambda captures the variable answer, so reassigning it changes what the next
            // request receives.
            using (Web web = new Web(request => answer))
            {
                LatestVersion.SettingLinkforLatestVersion = web.Url + "latest.txt";
                LatestVersion check = new LatestVersion();
                check.Check();
                Assert.True(check.Status);
                Assert.Equal(new Version(1, 2, 3), check.LatestVersionNumber);
                Assert.Equal("http://127.0.0.1/a.zip", check.DownloadLink);
                Assert.Equal("http://127.0.0.1/b.zip", check.DownloadLinkSecondary);

                answer = "no version here";
                check = new LatestVersion();
                check.Check();
                Assert.True(check.Status);
                // Unparsable text leaves the default Version 0.0, which never counts as newer, so
                // Status stays true.
                Assert.Equal(new Version(), check.LatestVersionNumber);
            }
        }
    }
}

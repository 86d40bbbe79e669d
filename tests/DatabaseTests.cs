using System;
using System.Data;
using System.IO;
using Common.License;
using SydeNo.Database;
using SydeNo.Iterating;
using Xunit;
using static SydeNo.Tests.Fresh;
using AccessConnection = SydeNo.Database.Access.Connection;
using SqlServerConnection = SydeNo.Database.SQLServer.Connection;

namespace SydeNo.Tests
{
    public class DatabaseTests
    {
        const string LocalServer = "Server=localhost\\SQLEXPRESS;Database=MCODevelopment;User=sa;Password=pw";

        static void UseSqlServer()
        {
            Environment.SetEnvironmentVariable("SYDENO_SQLSERVER_DATA", NewDir());
            ConnectionBase.SettingCurrentDatabaseType = DatabaseType.SQLServer;
            ConnectionBase.SettingDatabaseConnectionString = LocalServer;
            SqlServerConnection.CurrentInstance = null;
        }

        static long Scalar(string sql)
        {
            return long.Parse(ConnectionBase.Instance.ExecuteScalar(sql).ToString());
        }

        static SydeNo.Iterating.Job NewJob(string name, string status)
        {
            SydeNo.Iterating.Job job = new SydeNo.Iterating.Job();
            job.Name = name;
            job.Status = status;
            job.TimeCreated = DateTime.Now;
            job.Save();
            return job;
        }

        // L7: Initialize creates the Access file with its tables and rows, and updates a file
        // made before JOBITEMS.
        [Fact]
        public void AccessInitializeCreatesAndUpdates()
        {
            Assert.True(File.Exists(Path.Combine(UseAccess(), "project.mdb")));
            Assert.Equal(1, Scalar("SELECT COUNT(ID) FROM RELATIONCATEGORY WHERE ID=1"));

            ConnectionBase.Instance.Execute("DROP TABLE JOBITEMS");
            ConnectionBase.Initialize();
            Assert.True(new AccessConnection().DoesTableExist("JOBITEMS"));
        }

        // L7: Delete leaves a new empty database in place of the old one.
        [Fact]
        public void AccessDeleteLeavesAnEmptyDatabase()
        {
            UseAccess();
            NewJob("kept?", "Disabled");
            ConnectionBase.Instance.Delete();
            Assert.Empty(SydeNo.Database.Job.Create().List());
            Assert.True(new AccessConnection().DoesTableExist("MESSAGE"));
        }

        // L7: after ChangePassword the old password no longer opens the file, the new one does.
        [Fact]
        public void AccessChangePasswordMakesTheOldOneFail()
        {
            UseAccess();
            AccessConnection.ChangePassword("", "s3cret");
            Assert.False(new AccessConnection().DoesTableExist("MESSAGE"));

            AccessConnection withPassword = new AccessConnection();
            withPassword.ConnectionString += ";Jet OLEDB:Database Password=s3cret";
            Assert.True(withPassword.DoesTableExist("MESSAGE"));
        }

        // P11: new job, enable it (keeping its name), rename it, delete it with its items.
        [Fact]
        public void JobNewEnableRenameDelete()
        {
            UseAccess();
            SydeNo.Iterating.Job first = NewJob("first", "Enabled");
            SydeNo.Iterating.Job job = NewJob("second", "Disabled");
            Assert.NotEqual(first.ID, job.ID);

            job.Enable();
            DataTable list = SydeNo.Database.Job.ShowList();
            Assert.Equal("Enabled", list.Select("ID=" + job.ID)[0]["Enable"]);
            Assert.Equal("second", list.Select("ID=" + job.ID)[0]["Job Name"]);
            Assert.Equal("Disabled", list.Select("ID=" + first.ID)[0]["Enable"]);

            job.Name = "renamed";
            job.Save();
            Assert.Equal("renamed", SydeNo.Database.Job.ShowList().Select("ID=" + job.ID)[0]["Job Name"]);

            Queue queue = new Queue();
            queue.CurrentJob = job;
            Assert.Equal("", queue.EnQueueFileOrDirctory(Path.GetTempPath()));
            SydeNo.Iterating.Job.Delete(job.ID);
            Assert.Empty(SydeNo.Database.Job.ShowList().Select("ID=" + job.ID));
            Assert.Equal(0, Scalar("SELECT COUNT(ID) FROM JOBITEMS"));
            Assert.Equal(0, Scalar("SELECT COUNT(ID) FROM MESSAGE"));
        }

        // L7: a shared connection that failed to open is opened on its next use, once the
        // Access file's folder is there or the server named is one that answers.
        [Fact]
        public void SharedConnectionOpensAfterAFailedOpen()
        {
            string dir = Path.Combine(NewDir(), "later");
            ConnectionBase.SettingCurrentDatabaseType = DatabaseType.Access;
            ConnectionBase.SettingDatabaseConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dir, "project.mdb");
            AccessConnection.CurrentInstance = null;
            Assert.Null(ConnectionBase.Instance.ExecuteScalar("SELECT COUNT(ID) FROM RELATIONCATEGORY"));
            Directory.CreateDirectory(dir);
            Assert.Equal(1, Scalar("SELECT COUNT(ID) FROM RELATIONCATEGORY WHERE ID=1"));

            UseSqlServer();
            ConnectionBase.SettingDatabaseConnectionString = "Server=dbhost.example.com;Database=MCODevelopment;User=sa;Password=pw";
            Assert.Null(ConnectionBase.Instance.ExecuteScalar("SELECT COUNT(ID) FROM RELATIONCATEGORY"));
            ConnectionBase.SettingDatabaseConnectionString = LocalServer;
            Assert.Equal(1, Scalar("SELECT COUNT(ID) FROM RELATIONCATEGORY WHERE ID=1"));
        }

        // L7: a mail's row holds its categories in CATEGORIES only, on both back ends.
        [Fact]
        public void MailRowKeepsCategoriesOutOfContacts()
        {
            foreach (Action use in new Action[] { () => UseAccess(), UseSqlServer })
            {
                use();
                SydeNo.Messages.Standard mail = new SydeNo.Messages.Standard();
                mail.Categories = "Red";
                SydeNo.Database.Message.Create().Save(mail);
                Assert.Equal("Red", ConnectionBase.Instance.ExecuteScalar("SELECT CATEGORIES FROM EMAIL"));
                Assert.Equal("", ConnectionBase.Instance.ExecuteScalar("SELECT CONTACTS FROM EMAIL"));
            }
        }

        // L7: on localhost Initialize creates the database, jobs get their identity, Delete drops it.
        [Fact]
        public void SqlServerInitializeCreateExistsDelete()
        {
            UseSqlServer();
            SqlServerConnection connection = new SqlServerConnection();
            Assert.False(connection.Exists());

            ConnectionBase.Initialize();
            Assert.True(connection.Exists());
            Assert.Equal(1, Scalar("SELECT COUNT(ID) FROM RELATIONCATEGORY WHERE ID=1"));
            SydeNo.Iterating.Job job = NewJob("sql", "Enabled");
            Assert.Equal(job.ID, NewJob("sql2", "Disabled").ID - 1);
            Assert.Equal("sql", SydeNo.Database.Job.Create().List()[0].Name);

            connection.Delete();
            Assert.False(connection.Exists());

            // P17 goes on with Create; the shared connection finds the new, empty database.
            connection.Create();
            Assert.Equal(1, NewJob("after reset", "Enabled").ID);
            Assert.Single(SydeNo.Database.Job.Create().List());
        }

        // P16: the connection test passes for this machine and fails for any other server.
        [Fact]
        public void ConnectionStringTestLocalOnly()
        {
            UseSqlServer();
            Assert.Equal("", new SydeNo.Database.ConnectionString.SQLAuthentication(LocalServer).Test());
            string error = new SydeNo.Database.ConnectionString.WindowsAuthentication("Data Source=dbhost.example.com;Initial Catalog=MCODevelopment").Test();
            Assert.Contains("server was not found", error);
        }

        // P10: without an Enterprise licence a run goes back to Access.
        [Fact]
        public void SqlServerNeedsEnterpriseLicense()
        {
            Base trial = new Version44();
            trial.Path = NewDir() + "\\";
            trial.Load();
            Base.CurrentLicense = trial;
            UseSqlServer();
            Assert.NotEqual("", Dashboard.License.CheckEnterpriseLicense());
            Assert.Equal(DatabaseType.Access, ConnectionBase.SettingCurrentDatabaseType);
        }

        // Jet's SELECT TOP n limits the rows; COUNTER numbers new rows.
        [Fact]
        public void TopLimitsRowsAndCounterNumbersThem()
        {
            UseAccess();
            foreach (string address in new string[] { "a@x.com", "b@x.com", "c@x.com" })
            {
                SydeNo.Messages.EmailAddress found = new SydeNo.Messages.EmailAddress();
                found.Address = address;
                SydeNo.Database.EmailAddress.Instance.Save(found);
            }
            Assert.Equal(2, SydeNo.Database.EmailAddress.UniqueEmailList(2).Tables[0].Rows.Count);

            RelationCategory category = new RelationCategory();
            category.Name = "Backup.pst";
            category.Save();
            Assert.Equal(2, category.ID);
        }

        // GetEnabledJob: makes the default job when there is none, enables the default job when
        // none is enabled, else takes the enabled one.
        [Fact]
        public void GetEnabledJobBranches()
        {
            UseAccess();
            SydeNo.Iterating.Job created = SydeNo.Iterating.Job.GetEnabledJob();
            Assert.Equal(SydeNo.Iterating.Job.DefaultJobName, created.Name);
            Assert.NotEqual(0, created.ID);

            created.DisableAll();
            SydeNo.Iterating.Job enabled = SydeNo.Iterating.Job.GetEnabledJob();
            Assert.Equal(created.ID, enabled.ID);
            Assert.Equal("Enabled", SydeNo.Database.Job.Create().List()[0].Status);

            created.DisableAll();
            SydeNo.Iterating.Job other = NewJob("other", "Enabled");
            Assert.Equal(other.ID, SydeNo.Iterating.Job.GetEnabledJob().ID);
            Assert.Equal(2, SydeNo.Database.Job.Create().List().Count);
        }

        // Queue: Count and DeQueue give the current job's waiting items; Reset makes running
        // items wait again.
        [Fact]
        public void QueueCountDeQueueAndReset()
        {
            UseAccess();
            Queue queue = new Queue();
            Assert.NotEqual("", queue.EnQueueFileOrDirctory(Path.Combine(Path.GetTempPath(), "no such file")));
            string folder = NewDir();
            Assert.Equal("", queue.EnQueueFileOrDirctory(folder));
            Assert.Equal(1, queue.Count);

            JobItem item = queue.DeQueue();
            Assert.Equal(folder, SydeNo.Database.Message.GetBy(item.MessageID).SourcePath);
            item.CurrentStatus = Status.Running;
            item.Save();
            SydeNo.Messages.MessageBase message = SydeNo.Database.Message.GetBy(item.MessageID);
            message.Status = "Running";
            SydeNo.Database.Message.Create().UpdateStatusAndHash(message);
            Assert.Equal(0, queue.Count);
            Assert.Equal(0, queue.DeQueue().ID);

            SydeNo.Database.Queue.Reset();
            Assert.Equal(1, queue.Count);
            Assert.Equal(1, SydeNo.Database.Queue.CountBy("Waiting"));
        }

        // A message queued in two jobs: each job finds only its own item for it.
        [Fact]
        public void JobItemFoundOnlyInItsJob()
        {
            UseAccess();
            JobItem item = new JobItem { JobID = 2, MessageID = 7, CurrentStatus = Status.Waiting };
            item.Save();
            Assert.Equal(0, SydeNo.Database.Job.Create().ExistJobItem(1, 7));
            Assert.Equal(item.ID, SydeNo.Database.Job.Create().ExistJobItem(2, 7));
        }

        // ExecuteScript runs each batch between GO lines; a failing batch is reported and the rest
        // still run.
        [Fact]
        public void SqlServerScriptSplitsOnGo()
        {
            UseSqlServer();
            string errors = new SqlServerConnection().ExecuteScript(
                "CREATE TABLE T (ID int)\nGO\nINSERT INTO T VALUES (1)\ngo\nINSERT INTO NOPE VALUES (2)\nGO\nINSERT INTO T VALUES (3)");
            Assert.Contains("NOPE", errors);
            Assert.DoesNotContain("INSERT INTO T", errors);
            Assert.Equal(2, Scalar("SELECT COUNT(ID) FROM T"));
        }
    }
}

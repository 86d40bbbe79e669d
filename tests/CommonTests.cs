/*
 * Exercises licence loading, checking and installing, a machine ID, a file-in-use check,
 * token-based string encryption, the .pst open-command registration and a blocking background
 * runner, each with xUnit facts. Folders come from NewDir, so each licence test starts from empty
 * storage. Some facts change shared state: Base.CurrentLicense, and the current user's registry
 * classes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Common.License;
using Common.Security;
using Microsoft.Win32;
using Xunit;
using static SydeNo.Tests.Fresh;

namespace SydeNo.Tests
{
    public class CommonTests
    {
        // P18: no licence file loads as a Trial; a pasted Lite licence whose key does not match is
        // neither installed nor valid.
        [Fact]
        public void TrialWithoutFileAndMismatchedKeyNotInstalled()
        {
            // NewDir gives an empty folder with no licence file, so Load falls back to Trial,
            // which IsValid rejects.
            Base trial = new Version44();
            trial.Path = NewDir() + "\\";
            trial.Load();
            Assert.Equal("Trial", trial.LicenseType);
            Assert.False(trial.IsValid());

            Base.CurrentLicense = trial;
            using (Main main = new Main())
                typeof(Main).GetMethod("InstallLicense", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main, new object[] { "Lite,Jane Doe,2099-12-31,0123456789ABCDEF" });
            // The pasted key does not match its text, so nothing is written and CurrentLicense
            // keeps the same trial instance; Assert.Same checks identity, not equal values.
            Assert.False(File.Exists(Path.Combine(Setting.PathDefault, "License.txt")));
            Assert.Same(trial, Base.CurrentLicense);
        }

        // P18: Get Computer Unique ID gives the same ID every time.
        [Fact]
        public void ComputerUniqueIDIsStable()
        {
            string id = UniqueID.GetCPUID();
            Assert.NotEqual("", id);
            Assert.Equal(id, UniqueID.GetCPUID());
        }

        [Fact]
        public void LicenseTamperedOrExpired()
        {
            Base license = new Base();
            license.Path = NewDir();
            string text = "Pro,Jane Doe,2099-12-31";
            // Load takes the licence text and its generated key joined by a comma, the form Save
            // writes and Version44 reads back.
            license.Load(text + "," + license.Generate(text));
            Assert.True(license.IsValid());
            Assert.False(license.IsExpired);

            Base loaded = new Version44();
            loaded.Path = license.Path + "\\";
            license.Save();
            loaded.Load();
            Assert.True(loaded.IsValid());

            // The key made for the Pro text fails once the type becomes Enterprise, so the key
            // covers the whole text.
            license.Load("Enterprise,Jane Doe,2099-12-31," + license.Key);
            Assert.False(license.IsValid());

            text = "Pro,Jane Doe,2000-01-01";
            // A correctly keyed licence with a past date stays valid yet expired, so validity and
            // expiry are checked apart.
            license.Load(text + "," + license.Generate(text));
            Assert.True(license.IsValid());
            Assert.True(license.IsExpired);
        }

        [Fact]
        public void CheckFileFalseWhileInUse()
        {
            string file = Path.GetTempFileName();
            // FileShare.None keeps the file locked until the stream is disposed, so CheckFile is
            // false inside the using and true after.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.False(Hash.CheckFile(file));
            Assert.True(Hash.CheckFile(file));
        }

        [Fact]
        public void DecryptOnlyWithTheSameToken()
        {
            string text = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=a.prj";
            string encrypted = StringProtector.Encrypt(text, "token");
            Assert.NotEqual(text, encrypted);
            Assert.Equal(text, StringProtector.Decrypt(encrypted, "token"));
            string other;
            // A wrong token may throw or return other text; both count as failing, with null
            // standing for the throw.
            try { other = StringProtector.Decrypt(encrypted, "another"); }
            catch (CryptographicException) { other = null; }
            Assert.NotEqual(text, other);
        }

        [Fact]
        public void RegisterWritesPstOpenCommand()
        {
            Common.RegistryHelper.FileType fileType = new Common.RegistryHelper.FileType();
            fileType.ProgramFullPath = "/opt/emailsafe/emailsafe.exe";
            fileType.Register();
            // The .pst key's default value names the class whose shell\open\command holds the
            // quoted program, %1 and /OpenPST.
            using (RegistryKey ext = Registry.CurrentUser.OpenSubKey(@"Software\Classes\.pst"))
            using (RegistryKey command = Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + ext.GetValue("") + @"\shell\open\command"))
                Assert.Equal("\"/opt/emailsafe/emailsafe.exe\" \"%1\" /OpenPST", command.GetValue(""));
        }

        [Fact]
        public void RunReturnsAfterTheMethodRan()
        {
            bool ran = false;
            // The delegate sleeps before setting ran, so ran is true only if Run waits for it to
            // finish.
            Common.Other.BackgrouderRunner.Run(delegate { Thread.Sleep(300); ran = true; });
            Assert.True(ran);
        }
    }
}

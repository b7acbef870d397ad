/*
 * Each test sets up input (the main ini through WriteMainIni, old ini files in WinDir or Install
 * bin, rows in the Dimension tables), starts the program with Run, then checks the exit code, the
 * log, main ini values and database rows. The ProgramRun constructor runs again for each test
 * instance, so every test begins from a deleted main ini, fresh folders and emptied tables. Tests
 * that change shared database objects (a renamed table, a connection limit) undo that in finally,
 * so later tests get the usual setup. The last test builds MainDialog directly and reads its
 * private controls through reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace RSSSettings.Tests
{
    /// <summary>What RSSSettings does, each run through its start command.</summary>
    public class ProgramTests : ProgramRun
    {
        [Fact]
        public void BadCommandLineEndsWithIncorrectParams()
        {
            // The cases are no arguments, three arguments, one empty argument, and a second
            // argument of 7, where the other tests only pass 0, 1 or 2.
            foreach (string[] args in new[] { new string[0], new[] { "en", "0", "x" }, new[] { "" }, new[] { "en", "7" } })
            {
                Assert.Equal(ExitCodes.IncorrectParams, Run(args));
                Assert.Contains("incorrect parameters", Output);
            }
        }

        [Fact]
        public void MissingMainIniEndsWithIniFileNotExists()
        {
            // Nothing writes the main ini here, and the constructor has just deleted it.
            Assert.Equal(ExitCodes.IniFileNotExists, Run("en"));
        }

        [Fact]
        public void MigratesOldSettings()
        {
            WriteMainIni(MySqlLogin + "Other=keep\n");
            File.WriteAllText(WinDir + "Galaxy_GoldDB.ini", "[Event Monitor]\nAM-PortNo=10001\n[Galaxy Gold]\nColour_Even=red\nDial-Time=abc\n");
            File.WriteAllText(WinDir + "Commserver.ini", "[SETTINGS]\nLogs_directory=/var/log/rss\nResetStringPauseMs=25\n");
            // Two users give "Count: 2" in the log and two Colour_Even rows.
            Sql("INSERT INTO GG_User_Codes (User_Name) VALUES (?), (?)", "anna", "bob");
            Sql("INSERT INTO Global_Settings (ParamName, StringValue) VALUES (?, ?)", "Comm Server Address", "hub.local");
            Sql("INSERT INTO Global_Settings (ParamName, NumValue) VALUES (?, ?)", "Comm Server Port", 4000);

            Assert.Equal(ExitCodes.OK, Run("en", "0"));

            string log = File.ReadAllText(Install + LogName);
            // The log joins WinDir, without its trailing slash, to the file name with a backslash.
            Assert.Contains(WinDir.TrimEnd('/') + "\\Galaxy_GoldDB.ini - OK", log);
            // girs.ini is never written in this test, so the log reports it as missing.
            Assert.Contains("\\girs.ini - Not exists", log);
            Assert.Contains("Get RSS User list from database: OK (Count: 2)", log);
            // EndsWith with the newline requires the result line to be the last line in the log.
            Assert.EndsWith("Operation result: OK" + Environment.NewLine, log);
            Assert.Equal(10001L, Sql("SELECT NumValue FROM Global_Settings WHERE ParamName = ?", "AM-PortNo"));
            Assert.Equal(2L, Sql("SELECT COUNT(*) FROM GG_User_Params WHERE ParamName = ? AND StringValue = ?", "Colour_Even", "red"));
            Assert.Equal("/var/log/rss", IniValue("Logs_directory"));
            Assert.Equal("keep", IniValue("Other"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM Global_Settings WHERE ParamName = ?", "Dial-Time"));
            Assert.Equal(25L, Sql("SELECT NumValue FROM Global_Settings WHERE ParamName = ?", "ResetStringPauseMs"));
            Assert.Contains("ResetStringPauseMs:  Db, Unable to add key to database", log);
            Assert.Equal(1L, Sql("SELECT NumValue FROM Global_Settings WHERE ParamName = ?", "CheckForUpdates"));
            Assert.Equal("hub.local", IniValue("Comm Server Address"));
            Assert.Equal("4000", IniValue("Comm Server Port"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM Global_Settings WHERE ParamName LIKE ?", "Comm Server%"));
            // After a successful migration, every old ini file in WinDir has been deleted.
            Assert.Empty(Directory.GetFiles(WinDir));
            Assert.Equal("en", Sql("SELECT StringValue FROM Global_Settings WHERE ParamName = ?", "Chosen-Language"));

            // A run with only a language and no mode is accepted, and it overwrites
            // Chosen-Language.
            Assert.Equal(ExitCodes.OK, Run("de"));
            Assert.Equal("de", Sql("SELECT StringValue FROM Global_Settings WHERE ParamName = ?", "Chosen-Language"));
        }

        [Fact]
        public void SdiAndRpsTurnOffUpdateChecks()
        {
            WriteMainIni(MySqlLogin);

            Assert.Equal(ExitCodes.OK, Run("en", "2"));
            Assert.Contains("SDI Options: enabled", File.ReadAllText(Install + LogName));
            Assert.StartsWith("Data Source=", (string)Sql("SELECT StringValue FROM Global_Settings WHERE ParamName = ?", "SBNConnectionString"));
            Assert.StartsWith("http://", (string)Sql("SELECT StringValue FROM Global_Settings WHERE ParamName = ?", "RPSMS Server Address"));
            Assert.Equal("1", IniValue("AutoConfigServiceType"));
            Assert.Equal("http://127.0.0.1:8899/MyPagesService", IniValue("AutoConfigServiceAddress"));
            Assert.Equal(0L, Sql("SELECT NumValue FROM Global_Settings WHERE ParamName = ?", "CheckForUpdates"));

            // Clearing the table checks the mode 1 run on its own and shows that
            // SBNConnectionString is written only in mode 2.
            Sql("DELETE FROM Global_Settings");
            Assert.Equal(ExitCodes.OK, Run("en", "1"));
            Assert.Equal(0L, Sql("SELECT NumValue FROM Global_Settings WHERE ParamName = ?", "CheckForUpdates"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM Global_Settings WHERE ParamName = ?", "SBNConnectionString"));
        }

        [Fact]
        public void SqlServerTypeTakesRegistryPasswordOrTrustedLogin()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Honeywell\GalaxyRS"))
            {
                key.SetValue("avark", Encode.ConvertToHex(Encode.EncodeStr(Password, 2703)));
                key.Flush();
            }
            WriteMainIni(Account + "Database Type=0\n");
            Assert.Equal(ExitCodes.OK, Run("en"));
            Assert.Contains("Connect to database: OK", File.ReadAllText(Install + LogName));

            // With no user name or password, the login goes over the socket named in Additional
            // Options.
            WriteMainIni("Database Type=0\nAdditional Options=Socket=/run/mysqld/mysqld.sock\n");
            Assert.Equal(ExitCodes.OK, Run("fr"));
            Assert.Contains("Connect to database: OK", File.ReadAllText(Install + LogName));
            Assert.Equal("fr", Sql("SELECT StringValue FROM Global_Settings WHERE ParamName = ?", "Chosen-Language"));
        }

        [Fact]
        public void NoOrRefusedDatabaseEndsWithoutMigration()
        {
            File.WriteAllText(MainIni, "[SETTING]\nInstall-Directory=" + Work + "missing/\nDatabase Name=\n");
            Assert.Equal(ExitCodes.OK, Run("en"));
            Assert.Contains("Unable to connect to database", File.ReadAllText(Temp + LogName));

            // Database Type=2 is expected to give no connection at all, unlike types 0 and 1.
            WriteMainIni(Account + "Password=" + Password + "\nDatabase Type=2\n");
            Assert.Equal(ExitCodes.OK, Run("en"));
            Assert.Contains("Unable to connect to database", File.ReadAllText(Install + LogName));

            WriteMainIni(Account + "Password=wrong\nDatabase Type=1\n");
            Assert.Equal(ExitCodes.OK, Run("en"));
            Assert.Contains("Connection to database: Failed", File.ReadAllText(Install + LogName));
            // With the wrong password nothing is written, so there is no Chosen-Language row.
            Assert.Null(Sql("SELECT StringValue FROM Global_Settings WHERE ParamName = ?", "Chosen-Language"));

            // Refused from the third connection on: the connection check and the user list get
            // through, the existence checks and the write do not.
            WriteMainIni(MySqlLogin);
            File.WriteAllText(WinDir + "girs.ini", "[G2]\nScreens=4\n");
            // FLUSH USER_RESOURCES resets the per-hour counters, so the limit of 2 counts only
            // this run's connections.
            Sql("ALTER USER rsstest@localhost WITH MAX_CONNECTIONS_PER_HOUR 2");
            Sql("FLUSH USER_RESOURCES");
            try
            {
                Assert.Equal(ExitCodes.OK, Run("en"));
                Assert.Contains("Connection to database: Failed", File.ReadAllText(Install + LogName));
                // The migration stops before it finishes, so girs.ini is left in place.
                Assert.True(File.Exists(WinDir + "girs.ini"));
            }
            finally { Sql("ALTER USER rsstest@localhost WITH MAX_CONNECTIONS_PER_HOUR 0"); }
        }

        [Fact]
        public void FrontshellInInstallBinMakesItTheOldFolder()
        {
            WriteMainIni(MySqlLogin);
            File.WriteAllText(Install + "bin/Frontshell.ini", "[SETTINGS]\nComm Server Address=front.local\n");
            File.WriteAllText(WinDir + "Frontshell.ini", "[SETTINGS]\nComm Server Address=windir.local\n");
            File.WriteAllText(WinDir + "girs.ini", "[G2]\nScreens=4\n");

            Assert.Equal(ExitCodes.OK, Run("en"));
            Assert.Contains(Install + "bin\\Frontshell.ini - OK", File.ReadAllText(Install + LogName));
            Assert.Equal("front.local", IniValue("Comm Server Address"));
            Assert.Empty(Directory.GetFiles(WinDir));
            // The Install bin copy is deleted as well as the WinDir files.
            Assert.Empty(Directory.GetFiles(Install + "bin"));
        }

        [Fact]
        public void MissingUserTableEndsWithUnableToGetUserList()
        {
            WriteMainIni(MySqlLogin);
            // With the user table renamed, the user-list query fails. The finally block renames it
            // back.
            Sql("RENAME TABLE GG_User_Codes TO GG_User_Codes_Away");
            try
            {
                Assert.Equal(ExitCodes.UnableToGetUserList, Run("en"));
                Assert.Contains("Operation result: UnableToGetUserList", File.ReadAllText(Install + LogName));
            }
            finally { Sql("RENAME TABLE GG_User_Codes_Away TO GG_User_Codes"); }
        }

        [Fact]
        public void DialogCentresLabelAndFillsProgressBar()
        {
            using (MainDialog dialog = new MainDialog(new[] { "en" }))
            {
                // Both controls are private fields, so the test reads them through reflection.
                Label label = (Label)typeof(MainDialog).GetField("label", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                ProgressBar progressBar = (ProgressBar)typeof(MainDialog).GetField("progressBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                // Integer division may leave the two centres one pixel apart, which is why the
                // range is from -1 to 1.
                Assert.InRange(label.Left + label.Width / 2 - dialog.Width / 2, -1, 1);

                dialog.progressBarReInitialize(2);
                // Three steps of 1 against a maximum of 2: the test expects the value to stay at 2
                // rather than go past it.
                for (int i = 0; i < 3; i++) { dialog.progressBarUpdate(1); }
                Assert.Equal(2, progressBar.Value);
            }
        }
    }
}

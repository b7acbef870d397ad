using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace RSSSettings.Tests
{
    /// <summary>
    /// Runs RSSSettings through its start command on input that a test writes, and reads what it
    /// left: exit code, output, log, main ini and database. Each test starts from no main ini,
    /// empty work folders and empty tables.
    /// </summary>
    public abstract class ProgramRun
    {
        protected const string MainIni = "/usr/share/Honeywell/GalaxyRS/GalaxyRS.ini";
        protected const string Work = "/tmp/rsssettings-tests/";
        protected const string WinDir = Work + "windir/";
        protected const string Install = Work + "install/";
        protected const string Temp = Work + "temp/";
        protected const string LogName = "GalaxyRSSettings.log";
        protected const string Account = "Server Name=localhost\nUser Name=rsstest\n";
        protected const string Password = "rss-pass";
        protected const string MySqlLogin = Account + "Password=" + Password + "\nDatabase Type=1\n";

        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../"));

        protected string Output;

        static ProgramRun()
        {
            Environment.SetEnvironmentVariable("ODBCSYSINI", Root + "stubs");
            Sql("CREATE USER IF NOT EXISTS rsstest@localhost IDENTIFIED BY 'rss-pass'");
            Sql("GRANT ALL ON Dimension.* TO rsstest@localhost");
        }

        protected ProgramRun()
        {
            if (Directory.Exists(Work)) { Directory.Delete(Work, true); }
            foreach (string folder in new[] { WinDir, Install + "bin", Temp, Path.GetDirectoryName(MainIni) })
                Directory.CreateDirectory(folder);
            File.Delete(MainIni);
            foreach (string table in new[] { "GG_User_Codes", "Global_Settings", "GG_User_Params" })
                Sql("DELETE FROM " + table);
        }

        /// <summary>Writes the main ini: Install-Directory, then the given [SETTING] lines.</summary>
        protected static void WriteMainIni(string settings)
        {
            File.WriteAllText(MainIni, "[SETTING]\nInstall-Directory=" + Install + "\n" + settings);
        }

        protected ExitCodes Run(params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("bash", Root + "RSSSettings.sh " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["WinDir"] = WinDir.TrimEnd('/');
            start.EnvironmentVariables["Temp"] = Temp.TrimEnd('/');
            using (Process process = Process.Start(start))
            {
                Output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (ExitCodes)process.ExitCode;
            }
        }

        /// <summary>A key's value in the main ini, or null.</summary>
        protected static string IniValue(string key)
        {
            Match match = Regex.Match(File.ReadAllText(MainIni), "^" + Regex.Escape(key) + "=(.*)$", RegexOptions.Multiline);
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>Runs SQL as the OS user over the socket; returns the first value, if any.</summary>
        protected static object Sql(string sql, params object[] values)
        {
            using (OdbcConnection connection = new OdbcConnection("Driver={MySQL ODBC 5.3 ANSI Driver};Socket=/run/mysqld/mysqld.sock;Database=Dimension;"))
            using (OdbcCommand command = new OdbcCommand(sql, connection))
            {
                foreach (object value in values)
                    command.Parameters.Add(new OdbcParameter { Value = value });
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}

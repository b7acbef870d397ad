using RSSSettings.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Data.Common;
using Microsoft.Win32;

namespace RSSSettings
{
    public partial class MainDialog : Form
    {
        /// <summary>
        /// Command line parameters
        /// </summary>
        private string[] _args;

        /// <summary>
        /// Value of Prograss Bar
        /// </summary>
        private int _prograssBarValue;

        /// <summary>
        /// processSettings thread
        /// </summary>
        private Thread _th;

        /// <summary>
        /// LogWriter instance
        /// </summary>
        private LogWriter _logWriter;

        /// <summary>
        /// Database client for executing database queries
        /// </summary>
        private DbClient _client;

        public MainDialog(string[] argsParam)
        {
            InitializeComponent();

            _args = argsParam;

            label.Text = "Updating GalaxyRS Settings. Please wait...";
            // Runs after Text is set, so the auto-sized label width matches the new text when
            // centring it on the form.
            label.Left = (this.Width / 2) - (label.Width / 2);

            _prograssBarValue = 0;
        }

        /// <summary>
        /// Called when process is done. Aborts running thread, saves exit status and exits this application.
        /// </summary>
        /// <param name="exitCode">Application exit code</param>
        public void processEndMethod(ExitCodes exitCode)
        {
            //abort thread if still running
            if ((_th != null) && (_th.IsAlive))
            {
                // When called through Invoke from processSettings, _th is the worker thread
                // blocked in that Invoke, so it is aborted from the UI thread.
                _th.Abort();
            }

            //save exit status
            if (_logWriter != null)
            {
                // Skipped for failures that happen before the log writer exists, such as bad
                // parameters or a missing GalaxyRS.ini.
                _logWriter.SaveExitStatus(exitCode.ToString());
            }

            //exit this application
            Environment.Exit((int)exitCode);
        }

        /// <summary>
        /// Increments Progress Bar Value
        /// </summary>
        /// <param name="valueIncrement">Value display in status bar</param>
        public void progressBarUpdate(int valueIncrement)
        {
            // The running total can exceed Maximum, and assigning such a value to
            // ProgressBar.Value throws, so the bar stops at its last valid value.
            _prograssBarValue += valueIncrement;

            //normal process - write progress bar value
            if (_prograssBarValue <= progressBar.Maximum)
            {
                progressBar.Value = _prograssBarValue;
            }
        }

        /// <summary>
        /// Re-initializes Progress Bar with maximum value and sets current progress to 0
        /// </summary>
        /// <param name="maxValue">Bottle to neck value</param>
        public void progressBarReInitialize(int maxValue)
        {
            // Maximum is set before Value, so a new maximum below the old value cannot leave Value
            // out of range.
            progressBar.Maximum = maxValue;
            progressBar.Value = 0;

            // Switches from the Continuous style set in the designer.
            progressBar.Style = ProgressBarStyle.Blocks;
        }

        private void MainDialog_Load(object sender, EventArgs e)
        {
            string language = string.Empty;
            // Null marks a missing or invalid connection type and makes the check below fail.
            bool? isRps = null;
            bool isSdi = false;

            //check count of parameters
            if (_args.Length == 1)
            {
                language = _args[0];
                isRps = false;
            }
            else if (_args.Length == 2)
            {
                language = _args[0];

                int p;
                //check if connection type parameter is correct number but also as string number
                if (int.TryParse(_args[1], out p) && p >= 0 && p < 4)
                {
                    isRps = (p == 1 || p == 3);
                    isSdi = (p == 2 || p == 3);
                }
            }

            // An empty first argument is also rejected.
            if ((_args.Length == 0) || (_args.Length > 2) || (language == string.Empty) || !isRps.HasValue)
            {
                Console.WriteLine("incorrect parameters");
                // processEndMethod ends the process, so isRps.Value below is never read while
                // null.
                processEndMethod(ExitCodes.IncorrectParams);
            }

            // ParameterizedThreadStart takes one object; the order language, RPS, SDI must match
            // the reads in processSettings.
            object parameters = new object[]
            {
                language,
                isRps.Value,
                isSdi
            };

            //start converting settings
            _th = new Thread(processSettings);
            // Work runs off the UI thread, so every control update goes through Invoke. Mono raises
            // Load before the form knows its thread, when Invoke would run on the caller, so the
            // worker starts from the message loop.
            BeginInvoke(new Action<object>(_th.Start), parameters);
        }

        /// <summary>
        /// Converts GalaxyRS.ini and database settings to Database.ini and RMS_DB database
        /// </summary>
        /// <param name="args">Array of language, RPS flag and SDI flag</param>
        private void processSettings(object args)
        {
            Thread.CurrentThread.Name = "ProcessRSSSettings";
            Array argumentsArray = (Array)args;

            string language = (string)argumentsArray.GetValue(0);
            bool isRPS = (bool)argumentsArray.GetValue(1);
            bool isSdi = (bool)argumentsArray.GetValue(2);

            OldIniFiles oldIni = new OldIniFiles();

            List<DbCommandValue> dbList = new List<DbCommandValue>();
            List<IniCommand> iniList = new List<IniCommand>();

            string galaxyRSIni = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Honeywell\GalaxyRS\GalaxyRS.ini";

            if (!File.Exists(galaxyRSIni))
            {
                // processEndMethod ends the process, so nothing after this call runs when the file
                // is missing.
                Invoke(new processEndDelegate(processEndMethod), new object[] { ExitCodes.IniFileNotExists });
            }

            _logWriter = new LogWriter(this, galaxyRSIni);
            _logWriter.SaveOldIniFilesList(oldIni);

            string dbConnectionString = CreateODBCConnectionString(galaxyRSIni);
            // Empty when both server and database names are blank or the database type is neither
            // 0 nor 1.
            if (dbConnectionString == string.Empty)
            {
                //unable to create connection string to database - nothing to write
                _logWriter.SaveStr("Unable to connect to database (no or corrupted database information in GalaxyRS.ini and Windows registry)");
                // The run still reports OK when there is no database to write to.
                Invoke(new processEndDelegate(processEndMethod), new object[] { ExitCodes.OK });
            }

            _client = new DbClient(dbConnectionString, this, _logWriter);
            if (!_client.ConnectionOK())
            {
                _logWriter.SaveStr("Connection to database: Failed");
                Invoke(new processEndDelegate(processEndMethod), new object[] { ExitCodes.OK });
            }

            _logWriter.SaveStr("Connect to database: OK");

            //get list of new per user file settings - old file = GalaxyRS.ini
            SettingsList settingsList = new SettingsList(oldIni.OldIniFilesPath);

            //get list of users from database
            List<string> userList = _client.GetRSSUserList();
            // With a count of zero, per-user settings are skipped in the loop below.
            _logWriter.SaveStr("Get RSS User list from database: OK (Count: " + userList.Count + ")");

            DbCommandValue commandValue;
            // Added only when the out value says a command is needed.
            if (_client.AddOrChangeGlobalValue("Chosen-Language", language, true, out commandValue))
            {
                dbList.Add(commandValue);
            }

            if (isSdi)
            {
                // SDI values are fixed here, not read from the old files.
                _logWriter.SaveStr("SDI Options: enabled");

                //SBConnectionString - static value
                dbList.Add(_client.CreateGlobalValue("SBNConnectionString", @"Data Source=203.0.113.63;Port=3000;Database=sbnpro;Uid=<user>;Pwd=<password>;charset=utf8;", true));

                //RPSMS Server Address - static value
                dbList.Add(_client.CreateGlobalValue("RPSMS Server Address", @"http://203.0.113.201:8080", true));

                //AutoConfig Service - static value => ini
                iniList.Add(new IniCommand("SETTING", "AutoConfigServiceType", "1"));
                // SDI ini entries are queued before migrated ones; if a migrated setting uses the
                // same key, its later write wins.
                iniList.Add(new IniCommand("SETTING", "AutoConfigServiceAddress", "http://127.0.0.1:8899/MyPagesService"));
            }

            // An empty default makes a missing key and an empty value look the same.
            string commServerAddress = IniAccess.ReadValue("SETTING", "Comm Server Address", "", galaxyRSIni);
            string commServerPort = IniAccess.ReadValue("SETTING", "Comm Server Port", "", galaxyRSIni);

            //in case of RPS if frontshell.ini exists -> get it
            bool commSettingsExist = true;
            // Settings count as missing only when address and port are both blank and there is no
            // Frontshell.ini.
            if ((commServerAddress == string.Empty) && (commServerPort == string.Empty) && !oldIni.OldIniFilesList["Frontshell.ini"])
            {
                commSettingsExist = false;
            }

            foreach (ListValue item in settingsList)
            {
                //skip writing values with no users in RMS_DB
                if ((item.NewPerUser) && (userList.Count == 0)) { continue; }

                // Missing keys and empty values are both skipped below.
                string value = IniAccess.ReadValue(item.OldSection, item.OldKey, "", item.IniFile);

                if (value == "") { continue; }

                long numVal;

                //write only numbers for number values
                if (!item.IsStringValue && !long.TryParse(value, out numVal))
                {
                    // Numeric settings are dropped without a log entry when the value is not a
                    // whole number: "1500" is kept, "1.5" or "15s" is not.
                    continue;
                }

                //write to database
                if (item.NewInDatabase)
                {
                    if (item.NewPerUser)
                    {
                        // One command per user: three users give three commands for this key.
                        CreateDbCommand(item.NewKey, item.IsStringValue, value, ref dbList, userList);
                    }
                    else
                    {
                        CreateDbCommand(item.NewKey, item.IsStringValue, value, ref dbList);
                    }
                    // Database settings are not also written to the ini file.
                    continue;
                }

                //write to ini
                iniList.Add(new IniCommand("SETTING", item.NewKey, value));

            }//end foreach


            //default values
            dbList.Add(_client.CreateGlobalValue("Save_to_log_file", "0", false));
            // The third argument is the string flag, as in CreateDbCommand; these defaults are
            // numeric.
            dbList.Add(_client.CreateGlobalValue("Debug_window", "0", false));
            dbList.Add(_client.CreateGlobalValue("CommunicationThreadPriority", "0", false));
            dbList.Add(_client.CreateGlobalValue("ResetStringPauseMs", "20", false));
            dbList.Add(_client.CreateGlobalValue("VirtualPortReopenPauseS", "60", false));
            dbList.Add(_client.CreateGlobalValue("NewCallDateShiftDays", "0", false));
            dbList.Add(_client.CreateGlobalValue("RandomizeNewCallHourAndMinute", "0", false));
            dbList.Add(_client.CreateGlobalValue("LogOutAndCleanHangupTimeout", "30", false));
            dbList.Add(_client.CreateGlobalValue("VirtualPortInitialTimeout", "1500", false));
            dbList.Add(_client.CreateGlobalValue("NonVirtualPortInitialTimeout", "1500", false));
            dbList.Add(_client.CreateGlobalValue("AutoSyncDateTime", "1", false));
            dbList.Add(_client.CreateGlobalValue("Delay", "1", false));
            dbList.Add(_client.CreateGlobalValue("VirtualPortT0", "0", false));
            dbList.Add(_client.CreateGlobalValue("VirtualPortT1", "400", false));
            dbList.Add(_client.CreateGlobalValue("VirtualPortT2", "75", false));
            dbList.Add(_client.CreateGlobalValue("VirtualPortT3", "250", false));
            dbList.Add(_client.CreateGlobalValue("VirtualPortM3", "16", false));
            dbList.Add(_client.CreateGlobalValue("Comms_Idle_Timeout", "1", false));
            dbList.Add(_client.CreateGlobalValue("RID-Interval", "6", false));

            if (!commSettingsExist)
            {
                // Read from the database now, before the removals queued below run in WriteToDb.
                commServerAddress = _client.SelectFromSettings("Comm Server Address", true);
                commServerPort = _client.SelectFromSettings("Comm Server Port", false);

                // Only non-empty values reach the ini file.
                if (commServerAddress != string.Empty)
                {
                    iniList.Add(new IniCommand("SETTING", "Comm Server Address", commServerAddress));
                }

                if (commServerPort != string.Empty)
                {
                    iniList.Add(new IniCommand("SETTING", "Comm Server Port", commServerPort));
                }
            }

            //delete this settings
            dbList.Add(_client.RemoveGlobalValue("Comm Server Address"));
            // Removal is only queued; it runs in WriteToDb after the values above were read.
            dbList.Add(_client.RemoveGlobalValue("Comm Server Port"));

            if (isRPS || isSdi)
            {
                //RPS and SDI machine must have CheckForUpdates set to 0
                if (_client.AddOrChangeGlobalValue("CheckForUpdates", "0", false, out commandValue))
                {
                    dbList.Add(commandValue);
                }
            }
            else
            {
                //keep this setting in non RPS machines and set it on
                if (_client.AddOrChangeGlobalValue("CheckForUpdates", "1", false, out commandValue))
                {
                    dbList.Add(commandValue);
                }
            }


            //reinitialize progress bar with calculated bottle neck
            // The maximum counts every queued command: 30 database and 5 ini commands give 35.
            Invoke(new progressBarReInitializeDelegate(progressBarReInitialize), new object[] { dbList.Count + iniList.Count });

            _logWriter.SaveSettingHeader();

            //write to ini List
            foreach (IniCommand command in iniList)
            {
                // Every ini command goes to the SETTING section of GalaxyRS.ini.
                bool written = IniAccess.WriteValue("SETTING", command.Key, command.Value, galaxyRSIni);

                _logWriter.SaveSettingStatus(command.Key, false, written ? "OK" : "Failed");

                // Invoke is synchronous, so the bar is updated on the UI thread before the next
                // write.
                Invoke(new updatePrograssBarDelegate(progressBarUpdate), new object[] { 1 });
            }

            //write to db
            if (!_client.WriteToDb(dbList))
            {
                // The old ini files are kept, as when the first connection fails.
                _logWriter.SaveStr("Connection to database: Failed");
                Invoke(new processEndDelegate(processEndMethod), new object[] { ExitCodes.OK });
            }

            //delete old ini file
            oldIni.DeleteOldIniFiles();

            // Reached only after the ini writes, the database write and deletion of the old files.
            Invoke(new processEndDelegate(processEndMethod), new object[] { ExitCodes.OK });
        }

        /// <summary>
        /// Creates SQL commands and adds them to the command list
        /// </summary>
        /// <param name="key">SQL command key</param>
        /// <param name="isStringValue">True if value is a string value</param>
        /// <param name="value">Value for SQL command</param>
        /// <param name="commandList">List of SQL commands to execute</param>
        /// <param name="users">User list</param>
        private void CreateDbCommand(string key, bool isStringValue, string value, ref List<DbCommandValue> commandList, List<string> users = null)
        {
            // Null means a global value; an empty non-null list adds no commands.
            if (users != null)
            {
                foreach (string user in users)
                {
                    commandList.Add(_client.CreatePerUserValue(key, value, isStringValue, user));
                }
            }
            else
            {
                commandList.Add(_client.CreateGlobalValue(key, value, isStringValue));
            }
        }

        /// <summary>
        /// Creates ODBC connection string from values in GalaxyRS.ini file and hardcoded ODBC driver values
        /// </summary>
        /// <param name="iniPath">Full path of GalaxyRS.ini file</param>
        /// <returns>ODBC connection string</returns>
        private string CreateODBCConnectionString(string iniPath)
        {
            string odbcString = string.Empty;
            string driver;

            string serverName = IniAccess.ReadValue("SETTING", "Server Name", "", iniPath);
            // Defaults to Dimension, so the name is blank only if the file sets it blank.
            string databaseName = IniAccess.ReadValue("SETTING", "Database Name", "Dimension", iniPath);
            string userName = IniAccess.ReadValue("SETTING", "User Name", "", iniPath);
            string password = IniAccess.ReadValue("SETTING", "Password", "", iniPath);
            string databaseType = IniAccess.ReadValue("SETTING", "Database Type", "0", iniPath);
            string options = IniAccess.ReadValue("SETTING", "Additional Options", "", iniPath);

            // Keeps a trailing semicolon after the options: "Foo=1" becomes "...;Foo=1;".
            if (!string.IsNullOrEmpty(options))
                options += ";";

            // One of the two names is enough to build a string.
            if ((serverName == string.Empty) && (databaseName == string.Empty))
            {
                //unable to create connection string (missing database name and server name)
                return odbcString;
            }

            //get password from Windows registry if not written in ini
            if (!string.IsNullOrEmpty(userName) && string.IsNullOrEmpty(password))
            {
                // Registry.GetValue returns null when the key is absent and the empty default when
                // only the value is absent.
                password = (string)Registry.GetValue(Registry.LocalMachine + @"\SOFTWARE\Honeywell\GalaxyRS", "avark", "");
                if (password != null)
                {
                    // The stored value is hex text; it is converted and passed through
                    // Encode.EncodeStr before use.
                    password = Encode.EncodeStr(Encode.ConvertFromHex(password), 2703);
                }
                else
                {
                    password = string.Empty;
                }
            }

            // Any other database type leaves the string empty, which the caller treats as no
            // connection.
            if (databaseType == "0")
            {
                //SQL Server connection string
                driver = @"{SQL Server}";

                // With no user name Windows authentication is used, e.g. "Driver={SQL
                // Server};Server=SRV1;Database=Dimension;Trusted_Connection=yes;".
                if (string.IsNullOrEmpty(userName))
                {
                    //Trusted
                    odbcString = string.Format(@"Driver={0};Server={1};Database={2};Trusted_Connection=yes;{3}", driver, serverName, databaseName, options);
                }
                else
                {
                    //Untrusted
                    odbcString = string.Format(@"Driver={0};Server={1};Database={2};Uid={3};Pwd={4};{5}", driver, serverName, databaseName, userName, password, options);
                }
            }
            else if (databaseType == "1")
            {
                //MySQL connection string
                driver = @"{MySQL ODBC 5.3 ANSI Driver}";
                // MySQL takes User and Password where SQL Server takes Uid and Pwd.
                odbcString = string.Format(@"Driver={0};Server={1};Database={2};User={3};Password={4};{5}", driver, serverName, databaseName, userName, password, options);
            }

            //return connection string
            return odbcString;
        }
    }//end MainDialog class

    /// <summary>
    /// Application exit codes
    /// </summary>
    public enum ExitCodes
    {
        /// <summary>
        /// OK
        /// </summary>
        OK = 0,

        /// <summary>
        /// Incorrect command line parameters
        /// </summary>
        IncorrectParams,

        /// <summary>
        /// GalaxyRS.ini does not exist
        /// </summary>
        IniFileNotExists,

        /// <summary>
        /// Unable to create log file
        /// </summary>
        UnableToCreateLogFile,

        /// <summary>
        /// Unable to get user list
        /// </summary>
        UnableToGetUserList
    }
    /// <summary>
    /// Delegate for processEndMethod
    /// </summary>
    /// <param name="exitCode">Application exit code</param>
    public delegate void processEndDelegate(ExitCodes exitCode);

    /// <summary>
    /// Delegate for updating Prograss Bar value
    /// </summary>
    /// <param name="valueIncrement">Shows value in status bar</param>
    public delegate void updatePrograssBarDelegate(int valueIncrement);

    /// <summary>
    /// Delegate for Re-initializing Progress Bar with maximum value and sets current progress to 0
    /// </summary>
    /// <param name="maxValue">Bottle to neck value</param>
    public delegate void progressBarReInitializeDelegate(int maxValue);
}

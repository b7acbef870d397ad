/*
 * Writes a plain-text run log. The constructor chooses the file path and truncates the file with a
 * title line. Each later Save method opens the file in append mode, writes its lines and closes it
 * again, so no handle stays open between calls. The constructor must run first, since it sets the
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RSSSettings
{
    public class LogWriter
    {
        private String _logFilePath;
        private MainDialog _parent;

        public LogWriter(MainDialog parent, String iniFilePath)
        {
            _parent = parent;
            // The directory value is joined straight to the file name, so it has to end with a
            // path separator. An empty or missing directory falls back to the temp folder.
            _logFilePath = IniAccess.ReadValue("SETTING", "Install-Directory", String.Empty, iniFilePath);
            if (!Directory.Exists(_logFilePath))
            {
                _logFilePath = System.Environment.ExpandEnvironmentVariables("%Temp%") + "\\";
            }

            _logFilePath += "GalaxyRSSettings.log";

            try
            {
                // FileMode.Create replaces any log from an earlier run. If this fails, the parent
                // dialog is told to end with UnableToCreateLogFile.
                using (FileStream fs = new FileStream(_logFilePath, FileMode.Create, FileAccess.Write))
                using (TextWriter tw = new StreamWriter(fs))
                {
                    string title = "GalaxyRS Settings update (v" + Application.ProductVersion + "), " + DateTime.Now;
                    tw.WriteLine(title);
                    // Underlines the title with one dash per title character.
                    for (int i = 0; i < title.Length; i++) { tw.Write("-"); }

                    tw.Write(tw.NewLine);
                }
            }
            catch (IOException) { _parent.Invoke(new processEndDelegate(_parent.processEndMethod), ExitCodes.UnableToCreateLogFile); }
        }

        /// <summary>
        /// Writes one line per known ini name, prefixed with the folder chosen by OldIniFiles,
        /// marked OK when the file was found.
        /// </summary>
        public void SaveOldIniFilesList(OldIniFiles oldIniFiles)
        {
            using (FileStream fs = new FileStream(_logFilePath, FileMode.Append, FileAccess.Write))
            using (TextWriter tw = new StreamWriter(fs))
            {
                tw.WriteLine("RSS Old Ini files:");
                foreach(KeyValuePair<String, bool> kvp in oldIniFiles.OldIniFilesList)
                    tw.WriteLine(oldIniFiles.OldIniFilesPath + kvp.Key + ((kvp.Value) ? " - OK" : " - Not exists"));

                tw.Write(tw.NewLine);
            }
        }

        public void SaveStr(String logText)
        {
            using (FileStream fs = new FileStream(_logFilePath, FileMode.Append, FileAccess.Write))
            using (TextWriter tw = new StreamWriter(fs))
            {
                tw.WriteLine(logText);
            }
        }

        public void SaveSettingHeader()
        {
            using (FileStream fs = new FileStream(_logFilePath, FileMode.Append, FileAccess.Write))
            using (TextWriter tw = new StreamWriter(fs))
            {
                tw.WriteLine(tw.NewLine); 
                tw.WriteLine("Settings:"); 
            }
        }

        /// <summary>
        /// Produces lines like "Key:  Db, Saved"; inDb only switches the "Db" / "ini" tag.
        /// </summary>
        public void SaveSettingStatus(String setting, bool inDb, String status)
        {
            using (FileStream fs = new FileStream(_logFilePath, FileMode.Append, FileAccess.Write))
            using (TextWriter tw = new StreamWriter(fs))
            {
                tw.Write(setting + ":  ");
                tw.Write((inDb ? "Db, " : "ini, "));
                tw.WriteLine(status);
            }
        }

        public void SaveExitStatus(String str)
        {
            using (FileStream fs = new FileStream(_logFilePath, FileMode.Append, FileAccess.Write))
            using (TextWriter tw = new StreamWriter(fs))
            {
                tw.WriteLine(tw.NewLine);
                tw.WriteLine("Operation result: " + str);
            }
        }
    }
}

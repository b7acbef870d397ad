/*
 * Finds which old ini files are present and can delete them. The constructor picks one folder: the
 * install bin folder, read from a fixed settings ini under the common application data folder, if
 * Frontshell.ini is there; otherwise the Windows directory. It then marks each of the six known
 * names as present or not. DeleteOldIniFiles later deletes only the files marked present.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RSSSettings
{
    public class OldIniFiles
    {
        private string _oldIniFilesPath;
        /// <summary>
        /// Maps each fixed file name to whether it existed in the chosen folder when the object was
        /// built.
        /// </summary>
        private Dictionary<string, bool> _oldIniFilesList;

        public string OldIniFilesPath
        {
            get { return _oldIniFilesPath; }
        }

        public Dictionary<string, bool> OldIniFilesList
        {
            get { return _oldIniFilesList; }
        }


        public OldIniFiles()
        {
            _oldIniFilesList = new Dictionary<string, bool>();
            _oldIniFilesList.Add("Frontshell.ini", false);
            _oldIniFilesList.Add("Commserver.ini", false);
            _oldIniFilesList.Add("girs.ini", false);
            _oldIniFilesList.Add("Galaxy_GoldDB.ini", false);
            _oldIniFilesList.Add("RS_EV_Database.ini", false);
            _oldIniFilesList.Add("galaxy_rs.ini", false);

            string winDir = Environment.ExpandEnvironmentVariables("%WinDir%") + "\\";
            string galaxyRSIni = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Honeywell\\GalaxyRS\\GalaxyRS.ini";
            // The install directory is joined without a separator, so "bin\" is only correct if
            // the stored value ends with one.
            string installBinDir = IniAccess.ReadValue("SETTING", "Install-Directory", String.Empty, galaxyRSIni) + "bin\\";

            // If Frontshell.ini exists, foldr has been set. Delete files in winDir.
            if (File.Exists(installBinDir + "Frontshell.ini"))
            {
                // In this case the Windows directory copies are deleted at once, during
                // construction.
                _oldIniFilesPath = installBinDir;

                foreach(KeyValuePair<string, bool> kvp in _oldIniFilesList)
                    if (File.Exists(winDir + kvp.Key)) { File.Delete(winDir + kvp.Key); }
            }
            else
            {
                _oldIniFilesPath = winDir;
            }

            // List present files from folder.
            Dictionary<string,bool> list = new Dictionary<string, bool>(_oldIniFilesList);
            foreach(KeyValuePair<string, bool> kvp in list)
            {
                // The loop runs over a copy, so the values can be changed without altering the
                // dictionary being enumerated.
                if (File.Exists(_oldIniFilesPath + kvp.Key)) { _oldIniFilesList[kvp.Key] = true; }
            }
        }

        /// <summary>
        /// Uses the presence flags from construction. A file added later is not deleted, and one
        /// that has already vanished is not reported.
        /// </summary>
        public void DeleteOldIniFiles()
        {
            foreach(KeyValuePair<string, bool> kvp in _oldIniFilesList)
                if (kvp.Value) { File.Delete(_oldIniFilesPath + kvp.Key); }
        }
    }
}

using System;

namespace RSSSettings
{
    /// <summary>
    /// Describes one setting to move: where it is read from (IniFile, OldSection, OldKey) and where
    /// it goes (NewKey, and whether it is per user and stored in the database). IsStringValue picks
    /// string or numeric handling. All fields are set once in the constructor and only exposed
    /// through getters.
    /// </summary>
    class ListValue
    {
        private bool _isStringValue;

        private String _oldSection;
        private String _oldKey;
        private bool _newPerUser;
        private bool _newInDatabase;
        private String _newKey;
        private String _iniFile;

        public bool IsStringValue
        {
            get { return _isStringValue; }
        }
        public String OldSection
        {
            get { return _oldSection; }
        }
        public String OldKey
        {
            get { return _oldKey; }
        } 
        public bool NewPerUser
        {
            get { return _newPerUser; }
        }
        public bool NewInDatabase
        {
            get { return _newInDatabase; }
        }
        public String NewKey
        {
            get { return _newKey; }
        }
        public String IniFile
        {
            get { return _iniFile; }
        }

        public ListValue(String iniFile, String oldSection, String oldKey, bool isStringValue, String newKey, bool newPerUser, bool newInDatabase)
        {
            _isStringValue = isStringValue;
            _oldSection = oldSection;
            _oldKey = oldKey;
            _newPerUser = newPerUser;
            _newInDatabase = newInDatabase;
            _newKey = newKey;
            _iniFile = iniFile;
        }
    }
}

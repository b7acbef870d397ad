/*
 * Holds one INI entry to write, a section, key and value, set once by the constructor and then
 * exposed only through getter-only properties, so it cannot change after creation.
 */
namespace RSSSettings
{
    public class IniCommand
    {
        private string _section;

        public string Section
        {
            get { return _section; }
        }

        private string _key;

        public string Key
        {
            get { return _key; }
        }

        private string _value;

        public string Value
        {
            get { return _value; }
        }

        public IniCommand(string section, string key, string value)
        {
            _section = section;
            _key = key;
            _value = value;
        }
    }
}

/*
 * Wraps the Win32 profile-string functions in kernel32 so settings can be written to and read from
 * INI files by section and key. Both imports leave CharSet unset, so strings cross as ANSI.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace RSSSettings
{
    static class IniAccess
    {
        [DllImport("kernel32")]
        static extern int WritePrivateProfileString(
         string section,
         string key,
         string val,
         string filePath);

        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(
         string section,
         string key,
         string def,
         StringBuilder retVal,
         int size,
         string filePath);

        /// <summary>
        /// Returns false when the native write fails, e.g. on a read-only file.
        /// </summary>
        public static bool WriteValue(string section, string key, string value, string iniFilePath)
        {
            return IniAccess.WritePrivateProfileString(section, key, value, iniFilePath) != 0;
        }
        public static string ReadValue(string section, string key, string defaultVaue, string iniFilePath)
        {
            StringBuilder returnVal = new StringBuilder(512);
            // Values longer than 511 characters come back cut short to fit the 512-character
            // buffer. A missing key or file yields defaultVaue. The returned character count is
            // ignored.
            IniAccess.GetPrivateProfileString(section, key, defaultVaue, returnVal, 512, iniFilePath);

            return returnVal.ToString();
        }
    }
}

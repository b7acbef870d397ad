/*
 * Builds a fixed, ordered table of INI settings, one ListValue per setting, spread over five INI
 * files in a single directory. All the work happens in the constructor. For each setting it joins
 * the directory path to one of the static file names and adds an entry giving the file, the
 * section, the key, a flag, a second name and two more flags. The second name is mostly the key
 * itself. Where a key occurs in more than one section, it usually gets a section prefix such as
 * EM_, EV_, GG_, V6_, Flex_ or G2_. List<T> keeps the entries in the order they are added here.
 */
using System;
using System.Collections.Generic;

namespace RSSSettings
{
    class SettingsList : List<ListValue>
    {
        /// <summary>
        /// These are bare file names with no directory part. The constructor appends each one
        /// straight onto oldIniFilesPath. evDbase is used by just one entry, Database-Directory.
        /// </summary>
        private static string frontShell = "Frontshell.ini";
        private static string commServer = "Commserver.ini";
        private static string girs = "girs.ini";
        private static string galGold = "Galaxy_GoldDB.ini";
        private static string evDbase = "RS_EV_Database.ini";

        /// <summary>
        /// The path is joined by plain concatenation and no separator is added, so it has to end in
        /// one. For example, "cfg\" gives "cfg\Frontshell.ini", but "cfg" gives
        /// "cfgFrontshell.ini". A null path concatenates as empty and leaves bare file names.
        /// </summary>
        public SettingsList(string oldIniFilesPath)
        {
            // The two Comm Server entries come first, and the rest run broadly in alphabetical
            // order of key. Both of these have false for the last two flags. Only twelve other
            // entries share that: Database Type, Database-Directory, Directory, both EEMAP keys,
            // LoginTimeout, Logs_directory, Output-Directory, QueryTimeout and the three Wave-File
            // keys. No entry anywhere pairs a true sixth argument with a false seventh.
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "Comm Server Address", true, "Comm Server Address", false, false));
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "Comm Server Port", false, "Comm Server Port", false, false));
            // AM-PortNo keeps its plain key as the second name because no other section lists it.
            // UDP-PortNo and Heartbeat-Retry-Count are the same. Every Event Monitor and Event
            // Viewer entry passes false then true for the last two flags.
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "AM-PortNo", false, "AM-PortNo", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Audible-Alert", false, "Audible-Alert", true, true));
            // Every Commserver.ini entry passes false as the sixth argument, and all of them come
            // from the SETTINGS section.
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "AutoSyncDateTime", false, "AutoSyncDateTime", false, true));
            // ChangedColor and MarkChangedValues occur only under FlexSeries, so they keep their
            // plain key names. Every other girs.ini key appears under at least two of G2, V6 and
            // FlexSeries.
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "ChangedColor", true, "ChangedColor", true, true));
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "CheckForUpdates", false, "CheckForUpdates", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Colour_Even", true, "Colour_Even", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Colour_Focus", true, "Colour_Focus", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Colour_High", true, "Colour_High", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Colour_Odd", true, "Colour_Odd", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Colour_Title", true, "Colour_Title", true, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "Comms_Idle_Timeout", false, "Comms_Idle_Timeout", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "CommunicationThreadPriority", false, "CommunicationThreadPriority", false, true));
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "Database Type", false, "Database Type", false, false));
            // This is the only entry from RS_EV_Database.ini and the only one from its "Database
            // Information" section.
            Add(new ListValue(oldIniFilesPath + evDbase, "Database Information", "Database-Directory", true, "Database-Directory", false, false));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Debug", false, "Debug", true, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "Debug_window", false, "Debug_window", false, true));
            // Delay is read from three places. Commserver.ini SETTINGS keeps the plain name, while
            // the Event Monitor and Galaxy Gold sections of Galaxy_GoldDB.ini map to EM_Delay and
            // GG_Delay. INI lookups are made per section, so both Galaxy_GoldDB.ini entries use
            // key "Delay" in the same file, and only the second name tells them apart.
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "Delay", false, "Delay", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Delay", false, "EM_Delay", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Delay", false, "GG_Delay", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "Delete_Old_Records", false, "Delete_Old_Records", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Dial-Time", false, "Dial-Time", false, true));
            // Directory keeps its plain key because it appears only under Galaxy Gold. It passes
            // true as the fourth argument and false for the last two flags, like the other
            // directory-style keys.
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Directory", true, "Directory", false, false));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "EEMAP_READ", true, "EEMAP_READ", false, false));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "EEMAP_WRITE", true, "EEMAP_WRITE", false, false));
            // EndColor is read from three girs.ini sections. G2 appears in just four entries:
            // EndColor, Screens, SkinType and StartColor. Each G2 entry passes true for the last
            // two flags, as do the other girs.ini entries apart from the two Wave-File ones.
            Add(new ListValue(oldIniFilesPath + girs, "G2", "EndColor", true, "G2_EndColor", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "EndColor", true, "V6_EndColor", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "EndColor", true, "Flex_EndColor", true, true));
            // The Font-Height, Font-Name, Font-Weight and Font-Width blocks each cover five
            // sections: Event Monitor, Event Viewer, Galaxy Gold, V6 and FlexSeries. Their
            // prefixes are EM_, EV_, GG_, V6_ and Flex_. In every block the sixth argument is
            // false for EM_ and EV_ and true for the other three.
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Font-Height", false, "EM_Font-Height", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Font-Height", false, "EV_Font-Height", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Font-Height", false, "GG_Font-Height", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Font-Height", false, "V6_Font-Height", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Font-Height", false, "Flex_Font-Height", true, true));
            // Font-Name differs from its three sibling font keys only in passing true as the
            // fourth argument.
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Font-Name", true, "EM_Font-Name", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Font-Name", true, "EV_Font-Name", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Font-Name", true, "GG_Font-Name", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Font-Name", true, "V6_Font-Name", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Font-Name", true, "Flex_Font-Name", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Font-Weight", false, "EM_Font-Weight", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Font-Weight", false, "EV_Font-Weight", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Font-Weight", false, "GG_Font-Weight", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Font-Weight", false, "V6_Font-Weight", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Font-Weight", false, "Flex_Font-Weight", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Font-Width", false, "EM_Font-Width", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Font-Width", false, "EV_Font-Width", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Font-Width", false, "GG_Font-Width", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Font-Width", false, "V6_Font-Width", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Font-Width", false, "Flex_Font-Width", true, true));
            // Full_Screen and Refresh are the only Frontshell.ini entries with a true sixth
            // argument.
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "Full_Screen", false, "Full_Screen", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "GGold-PortNumber", false, "GGold-PortNumber", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Heartbeat-Retry-Count", false, "Heartbeat-Retry-Count", false, true));
            // The keys from here through Reset-Interval that Event Monitor and Event Viewer share
            // are added as EM_ and EV_ pairs. These are Instant-Alarm-Display, Limit-Audio-Alarm,
            // Maximise-Start, the three Number- keys, Printer-Enabled, Printer-Shared and
            // Reset-Interval.
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Instant-Alarm-Display", false, "EM_Instant-Alarm-Display", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Instant-Alarm-Display", false, "EV_Instant-Alarm-Display", false, true));
            // International appears only under Galaxy Gold and stays unprefixed. The next key,
            // LCD-Name, is listed for Galaxy Gold, V6 and FlexSeries, so it takes the GG_, V6_ and
            // Flex_ prefixes.
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "International", true, "International", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "LCD-Name", true, "GG_LCD-Name", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "LCD-Name", true, "V6_LCD-Name", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "LCD-Name", true, "Flex_LCD-Name", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Limit-Audio-Alarm", false, "EM_Limit-Audio-Alarm", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Limit-Audio-Alarm", false, "EV_Limit-Audio-Alarm", false, true));
            // LoginTimeout and QueryTimeout pass false for every flag.
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "LoginTimeout", false, "LoginTimeout", false, false));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "LogOutAndCleanHangupTimeout", false, "LogOutAndCleanHangupTimeout", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "Logs_directory", true, "Logs_directory", false, false));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "MarkChangedValues", false, "MarkChangedValues", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Maximise-Start", false, "EM_Maximise-Start", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Maximise-Start", false, "EV_Maximise-Start", false, true));
            // MkIII-Keypad is listed only for Galaxy Gold and V6, with no FlexSeries entry, unlike
            // Press_Keys and Store-Password, which cover all three.
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "MkIII-Keypad", false, "GG_MkIII-Keypad", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "MkIII-Keypad", false, "V6_MkIII-Keypad", true, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "NewCallDateShiftDays", false, "NewCallDateShiftDays", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "NonVirtualPortInitialTimeout", false, "NonVirtualPortInitialTimeout", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Number-Alarm-Events", false, "EM_Number-Alarm-Events", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Number-Alarm-Events", false, "EV_Number-Alarm-Events", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Number-Disk-Events", false, "EM_Number-Disk-Events", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Number-Disk-Events", false, "EV_Number-Disk-Events", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Number-Display-Events", false, "EM_Number-Display-Events", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Number-Display-Events", false, "EV_Number-Display-Events", false, true));
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "Output-Directory", true, "Output-Directory", false, false));
            // Pass_Account_Timeout and Steal_Account_Timeout pass true as the fourth argument,
            // unlike the other timeout keys in this list.
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "Pass_Account_Timeout", true, "Pass_Account_Timeout", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Press_Keys", false, "GG_Press_Keys", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Press_Keys", false, "V6_Press_Keys", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Press_Keys", false, "Flex_Press_Keys", true, true));
            // Print-Border, Print-Image and Print-Preview occur only under Galaxy Gold and stay
            // unprefixed. Printer-Enabled and Printer-Shared are Event Monitor and Event Viewer
            // pairs.
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Print-Border", false, "Print-Border", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Printer-Enabled", false, "EM_Printer-Enabled", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Printer-Enabled", false, "EV_Printer-Enabled", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Printer-Shared", false, "EM_Printer-Shared", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Printer-Shared", false, "EV_Printer-Shared", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Print-Image", false, "Print-Image", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Print-Preview", false, "Print-Preview", true, true));
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "QueryTimeout", false, "QueryTimeout", false, false));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "RandomizeNewCallHourAndMinute", false, "RandomizeNewCallHourAndMinute", false, true));
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "Refresh", false, "Refresh", true, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "Reset-Interval", false, "EM_Reset-Interval", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Event Viewer", "Reset-Interval", false, "EV_Reset-Interval", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "ResetStringPauseMs", false, "ResetStringPauseMs", false, true));
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "RID-Interval", false, "RID-Interval", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "Save_to_log_file", false, "Save_to_log_file", false, true));
            // Scheme, Screens, SkinType and StartColor repeat the section-prefix pattern. Scheme
            // comes from Galaxy Gold, V6 and FlexSeries. The last three come from G2, V6 and
            // FlexSeries.
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Scheme", true, "GG_Scheme", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Scheme", true, "V6_Scheme", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Scheme", true, "Flex_Scheme", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "G2", "Screens", true, "G2_Screens", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Screens", true, "V6_Screens", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Screens", true, "Flex_Screens", true, true));
            // SkinType differs from the neighbouring Screens and StartColor groups only in passing
            // false as the fourth argument.
            Add(new ListValue(oldIniFilesPath + girs, "G2", "SkinType", false, "G2_SkinType", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "SkinType", false, "V6_SkinType", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "SkinType", false, "Flex_SkinType", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "G2", "StartColor", true, "G2_StartColor", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "StartColor", true, "V6_StartColor", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "StartColor", true, "Flex_StartColor", true, true));
            Add(new ListValue(oldIniFilesPath + frontShell, "SETTINGS", "Steal_Account_Timeout", true, "Steal_Account_Timeout", false, true));
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Store-Password", false, "GG_Store-Password", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Store-Password", false, "V6_Store-Password", true, true));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Store-Password", false, "Flex_Store-Password", true, true));
            // UDP-PortNo is the only port key under Event Monitor besides AM-PortNo. Both keep
            // their plain names.
            Add(new ListValue(oldIniFilesPath + galGold, "Event Monitor", "UDP-PortNo", false, "UDP-PortNo", false, true));
            // The VirtualPort block reads seven Commserver.ini SETTINGS keys one after another.
            // Each passes false, false, true for its flags, matching the Commserver.ini timeout
            // keys around it.
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "VirtualPortInitialTimeout", false, "VirtualPortInitialTimeout", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "VirtualPortM3", false, "VirtualPortM3", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "VirtualPortReopenPauseS", false, "VirtualPortReopenPauseS", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "VirtualPortT0", false, "VirtualPortT0", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "VirtualPortT1", false, "VirtualPortT1", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "VirtualPortT2", false, "VirtualPortT2", false, true));
            Add(new ListValue(oldIniFilesPath + commServer, "SETTINGS", "VirtualPortT3", false, "VirtualPortT3", false, true));
            // The three Wave-File entries close the list. Each passes true as the fourth argument
            // and false for the last two flags, and they are the only galGold or girs.ini entries
            // besides Directory to do so.
            Add(new ListValue(oldIniFilesPath + galGold, "Galaxy Gold", "Wave-File", true, "GG_Wave-File", false, false));
            Add(new ListValue(oldIniFilesPath + girs, "V6", "Wave-File", true, "V6_Wave-File", false, false));
            Add(new ListValue(oldIniFilesPath + girs, "FlexSeries", "Wave-File", true, "Flex_Wave-File", false, false));
        }
    }
}

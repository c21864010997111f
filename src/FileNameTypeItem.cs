/*
 * One part of the ripped file's name. Its setting string holds whether it is checked and its
 * position in the name, as "True:3"; Parse reads it and GetSettingValue writes it back.
 */
using System;

namespace Evvinor.Plugin.DiscRipping
{
    public class FileNameTypeItem
    {
        const char Separator = ':';

        public FileNameType Type { get; set; }
        public string DisplayName { get; set; }
        public bool IsChecked { get; set; }
        public int Index { get; set; }

        /// <summary>
        /// An empty setting gives isChecked and the part's place in FileNameType as its position.
        /// isOptional marks a part that a disc may lack; it does not change how the setting is read.
        /// </summary>
        public static FileNameTypeItem Parse(FileNameType type, string displayName, string setting, bool isChecked = false, bool isOptional = true)
        {
            FileNameTypeItem item = new FileNameTypeItem { Type = type, DisplayName = displayName, IsChecked = isChecked, Index = (int)type };
            if (!String.IsNullOrEmpty(setting))
            {
                item.IsChecked = ValueOfBool(setting);
                item.Index = ValueOfIndex(setting);
            }
            return item;
        }

        public static bool ValueOfBool(string value)
        {
            bool result;
            return Boolean.TryParse(value.Split(Separator)[0], out result) && result;
        }

        public static int ValueOfIndex(string value)
        {
            string[] parts = value.Split(Separator);
            int result;
            return parts.Length > 1 && Int32.TryParse(parts[1], out result) ? result : 0;
        }

        public string GetSettingValue()
        {
            return String.Format("{0}{1}{2}", IsChecked, Separator, Index);
        }
    }
}

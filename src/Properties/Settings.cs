/*
 * The plug-in's user settings: ripping options and the disc list's column layout.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

namespace Evvinor.Plugin.Properties
{
    /// <summary>
    /// Each property reads and writes the value stored under its own name through the
    /// ApplicationSettingsBase indexer. The DefaultSettingValue text is used until a user value is
    /// saved.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance, so the ripping worker thread and the UI thread
        /// read settings through the same synchronized object.
        /// </summary>
        static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// When true, RipTracks passes each file it rips to the host's content manager.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsRegistContentManager
        {
            get { return (bool)this["IsRegistContentManager"]; }
            set { this["IsRegistContentManager"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsUseFolderSelect
        {
            get { return (bool)this["IsUseFolderSelect"]; }
            set { this["IsUseFolderSelect"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SaveFolderPath
        {
            get { return (string)this["SaveFolderPath"]; }
            set { this["SaveFolderPath"] = value; }
        }

        /// <summary>
        /// Stored as the name of a MusicType member; MusicQuality below is stored as the name of a
        /// MusicQuality member in the same way.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("MP3")]
        public string MusicType
        {
            get { return (string)this["MusicType"]; }
            set { this["MusicType"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NORMAL")]
        public string MusicQuality
        {
            get { return (string)this["MusicQuality"]; }
            set { this["MusicQuality"] = value; }
        }

        /// <summary>
        /// Holds the separator text itself, which is what DelimiterItem.ToString returns.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("-")]
        public string Delimiter
        {
            get { return (string)this["Delimiter"]; }
            set { this["Delimiter"] = value; }
        }

        /// <summary>
        /// These seven name parts are stored as "checked:position" and read by
        /// FileNameTypeItem.Parse. By default only TrackNo (True:3) and Title (True:4) are checked,
        /// and positions 0 to 6 follow the FileNameType order.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False:0")]
        public string AlbumArtist
        {
            get { return (string)this["AlbumArtist"]; }
            set { this["AlbumArtist"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False:1")]
        public string TrackArtist
        {
            get { return (string)this["TrackArtist"]; }
            set { this["TrackArtist"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False:2")]
        public string AlbumTitle
        {
            get { return (string)this["AlbumTitle"]; }
            set { this["AlbumTitle"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True:3")]
        public string TrackNo
        {
            get { return (string)this["TrackNo"]; }
            set { this["TrackNo"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True:4")]
        public string Title
        {
            get { return (string)this["Title"]; }
            set { this["Title"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False:5")]
        public string Genre
        {
            get { return (string)this["Genre"]; }
            set { this["Genre"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False:6")]
        public string Bitrate
        {
            get { return (string)this["Bitrate"]; }
            set { this["Bitrate"] = value; }
        }

        /// <summary>
        /// Holds column header resource keys, paired by index with RipColumnHeaderSize.
        /// DiscRippingView applies only the pairs up to the shorter list's length, so an entry
        /// without a partner is ignored. Both lists start empty, so no width is set until they are
        /// saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public StringCollection RipColumnHeader
        {
            get { return (StringCollection)this["RipColumnHeader"]; }
            set { this["RipColumnHeader"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfDouble xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public List<double> RipColumnHeaderSize
        {
            get { return (List<double>)this["RipColumnHeaderSize"]; }
            set { this["RipColumnHeaderSize"] = value; }
        }
    }
}

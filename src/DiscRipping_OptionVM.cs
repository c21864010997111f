/*
 * Backs an options dialog for audio CD ripping. It builds the format, quality and separator
 * choices, restores the current selections and the file-name part order from application settings,
 * and writes them back when the user saves. The file-name parts live in FileNameTypeList, kept
 * sorted by each item's Index. The up and down commands swap Index values and re-sort, and
 * FormatRippingName walks that list in order to build the preview name, which PreviewFileName
 * recomputes on every read. Settings are reloaded in the constructor, may change in memory while
 * the dialog is open, and are persisted only by the save command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Evvinor.Interface.Framework;
using Evvinor.MVVM;
using Evvinor.Interface.MainUI;
using Evvinor.Locale.Resources;
using Evvinor.UI.Dialogs;

namespace Evvinor.Plugin.DiscRipping
{
    /// <summary>
    /// Both constructors set plugin and MainViewModel before Init runs. Init needs both: the folder
    /// setters read the host's default audio folder, and the optional file-name parts depend on the
    /// main view model's flags.
    /// </summary>
    public class DiscRipping_OptionVM : ViewModelBase
    {
        /// <summary>
        /// The options window itself. The list commands refresh its file-name list view through it,
        /// because sorting FileNameTypeList in place sends no change notice to WPF.
        /// </summary>
        public DiscRipping_Option Disc_Op;

        #region Member variable

        public IPlugin plugin { get; set; }
        public DiscRippingVM MainViewModel { get; set; }
        public RippingItem Item { get; set; }

        #endregion

        #region Property

        /// <summary>
        /// Fetched from the plugin host on first read and cached, so plugin must be set before the
        /// folder command runs.
        /// </summary>
        IOpenFolderDialog _commonDlg;
        public IOpenFolderDialog CommonDialog
        {
            get
            {
                if (_commonDlg == null)
                {
                    _commonDlg = plugin.PluginHost.CommonDialog.OpenFolderDlg;
                }
                return _commonDlg;
            }
        }

        RippingTypeItem _currentRippingTypeItem;
        /// <summary>
        /// A new value raises the notice only for PreviewFileName, not for its own name. Init
        /// assigns the backing field directly, so no notice is raised during construction.
        /// </summary>
        public RippingTypeItem CurrentRippingTypeItem
        {
            get { return _currentRippingTypeItem; }

            set
            {
                _currentRippingTypeItem = value;
                OnPropertyChanged("PreviewFileName");
            }
        }

        DelimiterItem _currentDelimiterItem;
        /// <summary>
        /// Assigning the same item returns early. A new choice is written into the in-memory
        /// Delimiter setting at once through ToString, while the save command later stores the
        /// item's Value. Neither reaches disk until Settings.Save runs.
        /// </summary>
        public DelimiterItem CurrentDelimiterItem
        {
            get { return _currentDelimiterItem; }

            set
            {
                if (value == _currentDelimiterItem)
                {
                    return;
                }
                _currentDelimiterItem = value;
                Evvinor.Plugin.Properties.Settings.Default.Delimiter = _currentDelimiterItem.ToString();
                OnPropertyChanged("PreviewFileName");
            }
        }

        bool _isUseFolderSelect;
        /// <summary>
        /// Turning the option off resets the path to the host's default audio folder, so a folder
        /// picked earlier is dropped rather than kept.
        /// </summary>
        public bool IsUseFolderSelect
        {
            get { return _isUseFolderSelect; }
            set
            {
                _isUseFolderSelect = value;

                if (value == false)
                {
                    SaveFolderPath = plugin.PluginHost.EnvironVar.DefaultAudioFolder;
                }
                OnPropertyChanged("IsUseFolderSelect");
            }
        }

        bool _isRegistContentManager;
        /// <summary>
        /// Raises no PropertyChanged. The value is copied into settings only by the save command.
        /// </summary>
        public bool IsRegistContentManager
        {
            get { return _isRegistContentManager; }
            set { _isRegistContentManager = value; }
        }

        string _SaveFolderPath;
        /// <summary>
        /// Null or empty input is replaced by the host's default audio folder, so the stored path
        /// is not empty after a set unless that default is itself empty.
        /// </summary>
        public string SaveFolderPath
        {
            get { return _SaveFolderPath; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    _SaveFolderPath = plugin.PluginHost.EnvironVar.DefaultAudioFolder;
                }
                else
                {
                    _SaveFolderPath = value;
                }

                OnPropertyChanged("SaveFolderPath");
            }
        }

        List<FileNameTypeItem> _fileNameTypeList;
        /// <summary>
        /// Created lazily so that Init can add to it without assigning it first. After Init's sort,
        /// items are in ascending Index order.
        /// </summary>
        public List<FileNameTypeItem> FileNameTypeList
        {
            get
            {
                if (_fileNameTypeList == null)
                {
                    _fileNameTypeList = new List<FileNameTypeItem>();

                }
                return _fileNameTypeList;
            }
            set
            {
                _fileNameTypeList = value;
                OnPropertyChanged("FileNameTypeList");
            }
        }

        FileNameTypeItem _currentFileNameItem;
        /// <summary>
        /// The row selected in the file-name list. The up and down commands act on it and return
        /// when it is null, and the checkbox command may re-check it.
        /// </summary>
        public FileNameTypeItem CurrentFileNameItem
        {
            get { return _currentFileNameItem; }
            set
            {
                _currentFileNameItem = value;
                OnPropertyChanged("CurrentFileNameItem");
            }
        }

        List<RippingTypeItem> _rippingTypeList;
        public List<RippingTypeItem> RippingTypeList
        {
            get
            {
                if (_rippingTypeList == null)
                {
                    _rippingTypeList = new List<RippingTypeItem>();
                }
                return _rippingTypeList;
            }
            set
            {
                _rippingTypeList = value;
                OnPropertyChanged("RippingTypeList");
            }
        }

        List<DelimiterItem> _delimiterList;
        public List<DelimiterItem> DelimiterList
        {
            get
            {
                if (_delimiterList == null)
                {
                    _delimiterList = new List<DelimiterItem>();
                }
                return _delimiterList;
            }
            set
            {
                _delimiterList = value;
                OnPropertyChanged("DelimiterList");
            }
        }

        /// <summary>
        /// Computed on each read from Item, the current list order, the delimiter and the format,
        /// with nothing cached. Any change that affects the name must raise a PropertyChanged for
        /// this name to update the view.
        /// </summary>
        public string PreviewFileName
        {
            get 
            { 
                return FormatRippingName(Item); 
            }

        }

        // Amg가 제공해주는 Album Artist가 있을 경우, 참조한다.
        private AlbumInfo _albumInfo { get; set; }

        #endregion

        #region constructor
        /// <summary>
        /// sender must be a DiscRippingVM, since Init reads its flags through MainViewModel. Reload
        /// replaces in-memory setting values with the stored ones, dropping changes such as a
        /// delimiter picked in a dialog that was closed without saving.
        /// </summary>
        public DiscRipping_OptionVM(object sender, Setting setting, IPlugin plugin, DiscRipping_Option disc_Op)
        {
            MainViewModel = sender as DiscRippingVM;
            this.plugin = plugin;
            Disc_Op = disc_Op;
            Evvinor.Plugin.Properties.Settings.Default.Reload();
            Init();
        }

        /// <summary>
        /// Same as the first constructor but keeps albumInfo. FormatRippingName needs it for the
        /// album artist part, which is left out without it even when checked.
        /// </summary>
        public DiscRipping_OptionVM(object sender, Setting setting, IPlugin plugin, DiscRipping_Option disc_Op, AlbumInfo albumInfo)
        {
            MainViewModel = sender as DiscRippingVM;
            this.plugin = plugin;
            Disc_Op = disc_Op;
            Evvinor.Plugin.Properties.Settings.Default.Reload();
            _albumInfo = albumInfo;

            Init();
        }

        #endregion

        #region Private function
        /// <summary>
        /// The choice lists are filled first because GetDelimiterItem and GetRippingTypeItem fall
        /// back to element 0 and need a non-empty list. The current delimiter and format go
        /// straight to their backing fields so the setters neither rewrite settings nor raise
        /// notices here. Optional file-name parts are added only when the main view model reports
        /// the matching data; track number, title and bitrate are always added.
        /// </summary>
        void Init()
        {
            RippingTypeList.Add(new RippingTypeItem(MusicType.MP3, MusicQuality.LOW, String.Format("MP3/128kbps({0})", Res.MNU_LowestSoundQuality)));
            RippingTypeList.Add(new RippingTypeItem(MusicType.MP3, MusicQuality.NORMAL, String.Format("MP3/192kbps")));
            RippingTypeList.Add(new RippingTypeItem(MusicType.MP3, MusicQuality.HIGH1, String.Format("MP3/256kbps")));
            RippingTypeList.Add(new RippingTypeItem(MusicType.MP3, MusicQuality.HIGH2, String.Format("MP3/320kbps({0})", Res.MNU_HighestSoundQuality)));
            RippingTypeList.Add(new RippingTypeItem(MusicType.MP3HD, MusicQuality.NORMAL, String.Format("MP3HD")));
            RippingTypeList.Add(new RippingTypeItem(MusicType.WMA, MusicQuality.LOW, String.Format("WMA/128kbps({0})", Res.MNU_LowestSoundQuality)));
            RippingTypeList.Add(new RippingTypeItem(MusicType.WMA, MusicQuality.NORMAL, String.Format("WMA/192kbps")));
            RippingTypeList.Add(new RippingTypeItem(MusicType.WMA, MusicQuality.HIGH1, String.Format("WMA/256kbps")));
            RippingTypeList.Add(new RippingTypeItem(MusicType.WMA, MusicQuality.HIGH2, String.Format("WMA/320kbps({0})", Res.MNU_HighestSoundQuality)));
            RippingTypeList.Add(new RippingTypeItem(MusicType.OGG, MusicQuality.LOW, String.Format("OGG/128kbps({0})", Res.MNU_LowestSoundQuality)));
            RippingTypeList.Add(new RippingTypeItem(MusicType.OGG, MusicQuality.NORMAL, String.Format("OGG/192kbps")));
            RippingTypeList.Add(new RippingTypeItem(MusicType.OGG, MusicQuality.HIGH1, String.Format("OGG/256kbps")));
            RippingTypeList.Add(new RippingTypeItem(MusicType.OGG, MusicQuality.HIGH2, String.Format("OGG/320kbps({0})", Res.MNU_HighestSoundQuality)));
            RippingTypeList.Add(new RippingTypeItem(MusicType.WAV, MusicQuality.LOW, String.Format("WAV/1411.2kbps({0})", Res.MNU_Lossless)));

            DelimiterList.Add(new DelimiterItem(Delimiter.Dash, String.Format("- ({0})", Res.MNU_Dash), "-"));
            DelimiterList.Add(new DelimiterItem(Delimiter.Sapce, String.Format(" ({0})", Res.MNU_Space), " "));
            DelimiterList.Add(new DelimiterItem(Delimiter.Period, String.Format(". ({0})", Res.MNU_Dot), "."));
            DelimiterList.Add(new DelimiterItem(Delimiter.Underscore, String.Format("_ ({0})", Res.MNU_UnderBar), "_"));
            DelimiterList.Add(new DelimiterItem(Delimiter.None, String.Format("({0})", Res.MNU_NoSign), ""));

            // Settings round trip: GetDelimiter maps the stored separator text back to the enum,
            // and GetDelimiterItem finds the list entry. For example, "_" gives Underscore and
            // then the "_ (…)" item, while unknown text ends at None.
            _currentDelimiterItem = GetDelimiterItem(GetDelimiter(Evvinor.Plugin.Properties.Settings.Default.Delimiter));
            // The stored names are enum names written by the save command through ToString. A pair
            // with no list entry, e.g. MP3HD with HIGH2, falls back to the first entry,
            // MP3/128kbps.
            _currentRippingTypeItem = GetRippingTypeItem(GetMusicType(Evvinor.Plugin.Properties.Settings.Default.MusicType), GetMusicQuality(Evvinor.Plugin.Properties.Settings.Default.MusicQuality));
            // This goes through the setter, so a stored false resets the path to the default. The
            // next line then loads the stored path, and the SaveFolderPath setter turns an empty
            // stored value into the default folder.
            IsUseFolderSelect = Evvinor.Plugin.Properties.Settings.Default.IsUseFolderSelect;
            SaveFolderPath = Evvinor.Plugin.Properties.Settings.Default.SaveFolderPath;
            _isRegistContentManager = Evvinor.Plugin.Properties.Settings.Default.IsRegistContentManager;

          
            // The order of these Add calls does not decide the displayed order, because the list
            // is sorted by Index at the end of Init.
            if (MainViewModel.IsAmgAlbumArtist)
            {
                FileNameTypeList.Add(FileNameTypeItem.Parse(FileNameType.AlbumArtist, Res.MNU_AlbumArtist, Evvinor.Plugin.Properties.Settings.Default.AlbumArtist));
            }

            if (MainViewModel.IsAmgArtist)
            {
                FileNameTypeList.Add(FileNameTypeItem.Parse(FileNameType.TrackArtist, Res.MNU_TuneArtist, Evvinor.Plugin.Properties.Settings.Default.TrackArtist));
            }
            if (MainViewModel.IsAmgAlbumTitle)
            {
                FileNameTypeList.Add(FileNameTypeItem.Parse(FileNameType.AlbumTitle, Res.MNU_Album, Evvinor.Plugin.Properties.Settings.Default.AlbumTitle));
            }

            FileNameTypeList.Add(FileNameTypeItem.Parse(FileNameType.TrackNo, Res.MNU_TrackNo, Evvinor.Plugin.Properties.Settings.Default.TrackNo, true, false));
            FileNameTypeList.Add(FileNameTypeItem.Parse(FileNameType.Title, Res.MNU_MusicTitle, Evvinor.Plugin.Properties.Settings.Default.Title, true, false));

            if (MainViewModel.IsAmgGenre)
            {
                FileNameTypeList.Add(FileNameTypeItem.Parse(FileNameType.Genre, Res.MNU_Genre, Evvinor.Plugin.Properties.Settings.Default.Genre));
            }

            FileNameTypeList.Add(FileNameTypeItem.Parse(FileNameType.Bitrate, Res.MNU_BitRate, Evvinor.Plugin.Properties.Settings.Default.Bitrate));

            //FileNameTypeList 정렬
            FileNameTypeList.Sort(delegate(FileNameTypeItem first, FileNameTypeItem second)
            {
                // Ascending Index gives the order used both by the list view and by the file name.
                // List.Sort is not stable, so two items with equal Index may come out in either
                // order.
                return first.Index.CompareTo(second.Index);
            });
            
        }

        /// <summary>
        /// Reverses MusicType.ToString for the saved setting. Unknown or null text falls back to
        /// MP3, so an unexpected setting still yields a listed format.
        /// </summary>
        MusicType GetMusicType(String val)
        {
            switch (val)
            {
                case "MP3":
                    return MusicType.MP3;

                case "OGG":
                    return MusicType.OGG;

                case "WAV":
                    return MusicType.WAV;

                case "WMA":
                    return MusicType.WMA;

                case "AAC":
                    return MusicType.AAC;

                case "MP3HD":
                    return MusicType.MP3HD;
                default:
                    return MusicType.MP3;
            }
        }

        /// <summary>
        /// Unknown or null text falls back to LOW, which together with the MP3 default matches the
        /// first list entry.
        /// </summary>
        MusicQuality GetMusicQuality(String val)
        {
            switch (val)
            {
                case "LOW":
                    return MusicQuality.LOW;

                case "NORMAL":
                    return MusicQuality.NORMAL;

                case "HIGH1":
                    return MusicQuality.HIGH1;

                case "HIGH2":
                    return MusicQuality.HIGH2;
                default:
                    return MusicQuality.LOW;

            }
        }

        /// <summary>
        /// The keys are the separator characters themselves, the same strings the save command
        /// stores from DelimiterItem.Value. An unrecognised value gives None, whose item carries an
        /// empty separator.
        /// </summary>
        Delimiter GetDelimiter(String val)
        {
            switch (val)
            {
                case "":
                    return Delimiter.None;

                case " ":
                    return Delimiter.Sapce;

                case "-":
                    return Delimiter.Dash;

                case "_":
                    return Delimiter.Underscore;

                case ".":
                    return Delimiter.Period;
                default:
                    return Delimiter.None;
            }

        }

        /// <summary>
        /// Linear search starting from the first list entry as the default. Every value
        /// GetDelimiter can return has an entry in the list built by Init.
        /// </summary>
        DelimiterItem GetDelimiterItem(Delimiter delimiter)
        {
            DelimiterItem found = DelimiterList[0];

            foreach (DelimiterItem item in DelimiterList)
            {
                if (item.Type == delimiter)
                {
                    found = item;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Both type and quality must match, and the first match wins.
        /// </summary>
        RippingTypeItem GetRippingTypeItem(MusicType type, MusicQuality quality)
        {
            RippingTypeItem found = RippingTypeList[0];

            foreach (RippingTypeItem item in RippingTypeList)
            {
                if (item.Type == type && item.Quality == quality)
                {
                    found = item;
                    break;
                }
            }


            return found;
        }

        /// <summary>
        /// Returns null when the part was not added, e.g. Genre when the main view model's genre
        /// flag is false.
        /// </summary>
        FileNameTypeItem GetFileNameTypeItem(FileNameType type)
        {
            FileNameTypeItem found = null;
            foreach (FileNameTypeItem item in FileNameTypeList)
            {
                if (item.Type == type)
                {
                    found = item;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// An unknown part or an empty value is ignored, leaving the item's checked state and Index
        /// as they were.
        /// </summary>
        void SetFileNameTypeItem(FileNameType type, String value)
        {
            FileNameTypeItem part = GetFileNameTypeItem(type);
            if (part != null && !string.IsNullOrEmpty(value))
            {
                part.IsChecked = FileNameTypeItem.ValueOfBool(value);
                part.Index = FileNameTypeItem.ValueOfIndex(value);
            }
        }

        /// <summary>
        /// Appends each checked part in list order, separated by the current delimiter, then adds
        /// the extension for the current format. Parts with empty text are skipped, but track
        /// number and bitrate are added whenever checked. Example: track 3, title "Intro",
        /// delimiter "-", MP3 at HIGH2, with TrackNo, Title and Bitrate checked in that order,
        /// builds "3", then "3-Intro", then "3-Intro-320K", and returns "3-Intro-320K.mp3".
        /// </summary>
        public string FormatRippingName(RippingItem item)
        {
            String name = String.Empty;
            foreach (FileNameTypeItem typeItem in FileNameTypeList)
            {
                // The album artist comes from _albumInfo, not from the track, so with the first
                // constructor this part never appears.
                if (typeItem.Type == FileNameType.AlbumArtist && typeItem.IsChecked && _albumInfo != null && !String.IsNullOrEmpty(_albumInfo.Artist.ToString()))
                {
                    name += MakeString(name, _albumInfo.Artist.ToString(), CurrentDelimiterItem.Value);
                }

                if (typeItem.Type == FileNameType.TrackArtist && typeItem.IsChecked && !String.IsNullOrEmpty(item.Artist))
                {
                    name += MakeString(name, item.Artist, CurrentDelimiterItem.Value);
                }

                if (typeItem.Type == FileNameType.TrackNo && typeItem.IsChecked)
                {
                    name += MakeString(name, item.TrackNumber.ToString(), CurrentDelimiterItem.Value);
                }

                if (typeItem.Type == FileNameType.AlbumTitle && typeItem.IsChecked && !String.IsNullOrEmpty(item.AlbumTitle))
                {
                    name += MakeString(name, item.AlbumTitle, CurrentDelimiterItem.Value);
                }

                if (typeItem.Type == FileNameType.Title && typeItem.IsChecked && !String.IsNullOrEmpty(item.Title))
                {
                    name += MakeString(name, item.Title, CurrentDelimiterItem.Value);
                }

                if (typeItem.Type == FileNameType.Genre && typeItem.IsChecked && !String.IsNullOrEmpty(item.Genre))
                {
                    name += MakeString(name, item.Genre, CurrentDelimiterItem.Value);
                }

                if (typeItem.Type == FileNameType.Bitrate && typeItem.IsChecked)
                {
                    // The bitrate text follows the selected output format, not anything in the
                    // track.
                    name += MakeString(name, GetBitrateText(CurrentRippingTypeItem.Quality, CurrentRippingTypeItem.Type), CurrentDelimiterItem.Value);
                }
            }
            // The extension is added without a delimiter, and it is added even when no part
            // produced text.
            name += GetAudioFormat(CurrentRippingTypeItem.Type);

            return name;
        }

        /// <summary>
        /// WAV is checked first, so its text ignores quality. Other types map LOW, NORMAL, HIGH1
        /// and HIGH2 to 128K, 192K, 256K and 320K. Any other quality gives an empty string, which
        /// FormatRippingName still precedes with a delimiter when earlier parts exist.
        /// </summary>
        public string GetBitrateText(MusicQuality quality, MusicType type)
        {
            String bitrate = string.Empty;
            if (type == MusicType.WAV)
            {
                return "1411.2K";
            }

            switch (quality)
            {
                case MusicQuality.LOW: bitrate = "128K"; break;
                case MusicQuality.NORMAL: bitrate = "192K"; break;
                case MusicQuality.HIGH1: bitrate = "256K"; break;
                case MusicQuality.HIGH2: bitrate = "320K"; break;
                default: break;
            }

            return bitrate;
        }

        /// <summary>
        /// MP3HD shares the .mp3 extension, and an unlisted type gives no extension.
        /// </summary>
        public string GetAudioFormat(MusicType type)
        {
            String extension = string.Empty;

            switch (type)
            {
                case MusicType.MP3: extension = ".mp3"; break;
                case MusicType.AAC: extension = ".aac"; break;
                case MusicType.OGG: extension = ".ogg"; break;
                case MusicType.WAV: extension = ".wav"; break;
                case MusicType.WMA: extension = ".wma"; break;
                case MusicType.MP3HD: extension = ".mp3"; break;
                default: break;
            }

            return extension;
        }

        /// <summary>
        /// Returns only the piece to append, not the joined result. The delimiter is put first only
        /// when something has already been built, so the name never starts with a delimiter.
        /// </summary>
        private string MakeString(string preStr, string item, string delimiter)
        {
            if (!preStr.Equals(""))
            {
                return String.Format("{0}{1:s}", delimiter, item);
            }
            else
            {
                return String.Format("{0:s}", item);
            }
        }

        private int CheckedItemCount()
        {
            int count = 0;

            foreach (FileNameTypeItem item in FileNameTypeList)
            {
                if (item.IsChecked)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// True when at least one part is checked. Save, cancel and the checkbox command use it to
        /// keep the file-name pattern from being empty.
        /// </summary>
        private bool IsExistCheckedItem()
        {
            if (CheckedItemCount() == 0)
            {
                return false;
            }
            foreach (FileNameTypeItem item in FileNameTypeList)
            {
                if (item.IsChecked == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Rejects paths shorter than three characters, such as "C:" (a drive root needs "C:\"),
        /// paths that do not exist, and folders for which DiscRippingUtil.IsCreateDirectory returns
        /// false. On rejection it shows a message and sets the path back to the stored setting, so
        /// the bound path returns to the last saved value.
        /// </summary>
        private bool CheckSaveFolderPath(String path)
        {
            if (path.Length < 3 || !System.IO.Directory.Exists(path))
            {
                EvvinorMessageBox.Show(Res.MSG_IllegalDirectoryPath, Res.MNU_Notify); 
                SaveFolderPath = Evvinor.Plugin.Properties.Settings.Default.SaveFolderPath;
                return false;
            }

            // 폴더 경로는 유효하나 폴더가 라이브러리 안생기는 경우 체크
            if (!DiscRippingUtil.IsCreateDirectory(path))
            {
                EvvinorMessageBox.Show(Res.MSG_NotAuthorityDirectory, Res.MNU_Notify);
                SaveFolderPath = Evvinor.Plugin.Properties.Settings.Default.SaveFolderPath;
                return false;
            }

            return true;
        }

        #endregion

        #region Command Event
        RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // The can-execute function returns true, so the button stays enabled and all
                    // checks happen inside the execute method.
                    _SaveCommand = new RelayCommand(param => SaveCommand_Execute(param), param => { return true; });
                }

                return _SaveCommand;
            }
        }
        /// <summary>
        /// Validates the folder, requires a checked part, then copies everything into settings and
        /// persists. Any early return leaves the stored file untouched, though
        /// IsRegistContentManager may already have been assigned in memory. sender is the window
        /// passed as the command parameter, and it is closed last.
        /// </summary>
        private void SaveCommand_Execute(object sender)
        {
            if (!CheckSaveFolderPath(SaveFolderPath))
            {
                return;
            }

            if (!IsExistCheckedItem())
            {
                EvvinorMessageBox.Show(Res.MSG_ErrorNonSelected, Res.MNU_Notify);
                return;
            }

            /* Register for Content Manager */
            Evvinor.Plugin.Properties.Settings.Default.IsRegistContentManager = IsRegistContentManager;

            if (IsUseFolderSelect)
            {
                if (String.IsNullOrEmpty(SaveFolderPath))
                {
                    EvvinorMessageBox.Show(Res.MSG_SelectSaveFolder, Res.MNU_Notify);
                    return;
                }

                // Creates the folder if it is missing. Only IOException is caught and reported
                // here.
                if (!System.IO.Directory.Exists(SaveFolderPath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(SaveFolderPath);
                    }
                    catch (System.IO.IOException)
                    {
                        EvvinorMessageBox.Show(Res.MSG_ErrorSaveFolder, Res.MNU_Notify);
                        return;
                    }
                }
            }

            Evvinor.Plugin.Properties.Settings.Default.IsUseFolderSelect = IsUseFolderSelect;
            Evvinor.Plugin.Properties.Settings.Default.SaveFolderPath = SaveFolderPath;


            // Enum names are stored so that GetMusicType and GetMusicQuality can read them back.
            Evvinor.Plugin.Properties.Settings.Default.MusicType = _currentRippingTypeItem.Type.ToString();
            Evvinor.Plugin.Properties.Settings.Default.MusicQuality = _currentRippingTypeItem.Quality.ToString();
            // The separator character itself is stored, matching the keys in GetDelimiter.
            Evvinor.Plugin.Properties.Settings.Default.Delimiter = _currentDelimiterItem.Value;


            // Each part's GetSettingValue goes to the setting of the same type. A setting whose
            // part was not added keeps its stored value, e.g. Genre when the main view model's
            // genre flag is false.
            foreach (FileNameTypeItem item in FileNameTypeList)
            {
                Trace.WriteLine(String.Format("Save - DisplayName : {0},Index : {1}, Value :{2}", item.DisplayName, item.Index, item.GetSettingValue()));
                if (item.Type == FileNameType.AlbumArtist)
                {
                    Evvinor.Plugin.Properties.Settings.Default.AlbumArtist = item.GetSettingValue();
                }

                if (item.Type == FileNameType.TrackArtist)
                {
                    Evvinor.Plugin.Properties.Settings.Default.TrackArtist = item.GetSettingValue();
                }

                if (item.Type == FileNameType.AlbumTitle)
                {
                    Evvinor.Plugin.Properties.Settings.Default.AlbumTitle = item.GetSettingValue();
                }

                if (item.Type == FileNameType.TrackNo)
                {
                    Evvinor.Plugin.Properties.Settings.Default.TrackNo = item.GetSettingValue();
                }

                if (item.Type == FileNameType.Title)
                {
                    Evvinor.Plugin.Properties.Settings.Default.Title = item.GetSettingValue();
                }

                if (item.Type == FileNameType.Genre)
                {
                    Evvinor.Plugin.Properties.Settings.Default.Genre = item.GetSettingValue();
                }

                if (item.Type == FileNameType.Bitrate)
                {
                    Evvinor.Plugin.Properties.Settings.Default.Bitrate = item.GetSettingValue();
                }

            }

            // Persists everything assigned above, together with the delimiter value already
            // written by the CurrentDelimiterItem setter.
            Evvinor.Plugin.Properties.Settings.Default.Save();

            DiscRipping_Option dlg = sender as DiscRipping_Option;

            dlg.Close();
        }

        RelayCommand _CancelClickCommand;
        public ICommand CancelClickCommand
        {
            get
            {
                if (_CancelClickCommand == null)
                {
                    _CancelClickCommand = new RelayCommand(param => CancelCommand_execute(param), param => { return true; });
                }

                return _CancelClickCommand;
            }
        }
        /// <summary>
        /// Closing is refused while no part is checked. Nothing is persisted here, and the next
        /// constructor's Reload discards in-memory changes made in this dialog.
        /// </summary>
        public void CancelCommand_execute(object sender)
        {
            // 체크된 항목이 없을 때 메시지 출력
            if (!IsExistCheckedItem())
            {
                EvvinorMessageBox.Show(Res.MSG_ErrorNonSelected, Res.MNU_Notify);

                return;
            }

            DiscRipping_Option dlg = sender as DiscRipping_Option;
            if (dlg != null)
            {
                dlg.Close();
            }
        }

        RelayCommand _RefreshPreviewCommand;
        public ICommand RefreshPreviewCommand
        {
            get
            {
                if (_RefreshPreviewCommand == null)
                {
                    _RefreshPreviewCommand = new RelayCommand(param => RefreshPreviewCommand_execute(param), param => { return true; });
                }

                return _RefreshPreviewCommand;
            }
        }
        /// <summary>
        /// Lets the view ask for a new preview after edits that raise no notice of their own.
        /// </summary>
        public void RefreshPreviewCommand_execute(object sender)
        {
            OnPropertyChanged("PreviewFileName");
        }

        RelayCommand _SaveFolderSelectCommand;
        public ICommand SaveFolderSelectCommand
        {
            get
            {
                if (_SaveFolderSelectCommand == null)
                {
                    _SaveFolderSelectCommand = new RelayCommand(param => SaveFolderSelectCommand_execute(), param => { return true; });
                }

                return _SaveFolderSelectCommand;
            }
        }
        /// <summary>
        /// The folder dialog opens at the current path. A chosen folder is kept only if it passes
        /// CheckSaveFolderPath, which otherwise resets the path to the stored setting.
        /// </summary>
        public void SaveFolderSelectCommand_execute()
        {
            CommonDialog.ShowNewButton = true;
            CommonDialog.SelectedPath = SaveFolderPath;
            CommonDialog.Init(true, SaveFolderPath);
            bool result = CommonDialog.ShowDialog();

            if (result && CheckSaveFolderPath(CommonDialog.SelectedPath))
            {
                SaveFolderPath = CommonDialog.SelectedPath;
            }
        }

        RelayCommand _UseFolderSelectCheckCommand;
        public ICommand UseFolderSelectCheckCommand
        {
            get
            {
                if (_UseFolderSelectCheckCommand == null)
                {
                    _UseFolderSelectCheckCommand = new RelayCommand(param => UseFolderSelectCheckCommand_execute(), param => { return true; });
                }

                return _UseFolderSelectCheckCommand;
            }
        }
        public void UseFolderSelectCheckCommand_execute()
        {
            IsUseFolderSelect = true;
        }

        RelayCommand _UseFolderSelectUnCheckCommand;
        public ICommand UseFolderSelectUnCheckCommand
        {
            get
            {
                if (_UseFolderSelectUnCheckCommand == null)
                {
                    _UseFolderSelectUnCheckCommand = new RelayCommand(param => UseFolderSelectUnCheckCommand_execute(), param => { return true; });
                }

                return _UseFolderSelectUnCheckCommand;
            }
        }
        /// <summary>
        /// The setter already resets the path when given false; this line sets the same default
        /// folder again.
        /// </summary>
        public void UseFolderSelectUnCheckCommand_execute()
        {
            IsUseFolderSelect = false;
            SaveFolderPath = plugin.PluginHost.EnvironVar.DefaultAudioFolder;
        }

        RelayCommand _ListUpCommand;
        public ICommand ListUpCommand
        {
            get
            {
                if (_ListUpCommand == null)
                {
                    _ListUpCommand = new RelayCommand(param => ListUpCommand_execute(), param => { return true; });
                }

                return _ListUpCommand;
            }
        }
        /// <summary>
        /// Swaps the Index of the selected part with the part just above it in the list, then
        /// re-sorts. Example: with Index values 0, 1, 2 and the third part selected, it takes 1 and
        /// the second part takes 2. A selected part with Index 0 is left where it is, and the loop
        /// starts at 1, so the top row is never swapped upward.
        /// </summary>
        public void ListUpCommand_execute()
        {
            FileNameTypeItem tempItem = CurrentFileNameItem;
            int tempInt = 0;

            if (tempItem == null)
            {
                return;
            }

            if (tempItem.Index == 0)
            {
                return;
            }

            for (int i = 1; i <= (FileNameTypeList.Count - 1); i++)
            {
                if (tempItem.Equals(FileNameTypeList[i]))
                {
                    tempInt = FileNameTypeList[i - 1].Index;

                    FileNameTypeList[i - 1].Index = tempItem.Index;
                    FileNameTypeList[i].Index = tempInt;
                }
            }

            // FileNameTypeList 정렬
            FileNameTypeList.Sort(delegate(FileNameTypeItem first, FileNameTypeItem second)
            {
                return first.Index.CompareTo(second.Index);
            });
            // Sorting the List in place raises no collection change, so the list view is refreshed
            // by hand before the preview notice.
            Disc_Op.ui_lsvFileNameList.Items.Refresh();

            OnPropertyChanged("PreviewFileName");
        }

        RelayCommand _ListDownCommand;
        public ICommand ListDownCommand
        {
            get
            {
                if (_ListDownCommand == null)
                {
                    _ListDownCommand = new RelayCommand(param => ListDownCommand_execute(), param => { return true; });
                }

                return _ListDownCommand;
            }
        }
        /// <summary>
        /// Mirror of the up command: it swaps Index with the part below and re-sorts. When the
        /// selected part is the last row, it returns before any swap, so the list and the preview
        /// stay unchanged.
        /// </summary>
        public void ListDownCommand_execute()
        {
            FileNameTypeItem tempItem = CurrentFileNameItem;
            int tempInt = 0;

            if (tempItem == null)
            {
                return;
            }

            for (int i = 0; i <= (FileNameTypeList.Count - 1); i++)
            {
                if (tempItem.Equals(FileNameTypeList[i]))
                {
                    // 마지막 항목이면 이벤트 취소함
                    if ((FileNameTypeList.Count - 1) == i)
                    {
                        return;
                    }

                    tempInt = FileNameTypeList[i + 1].Index;
                    FileNameTypeList[i + 1].Index = tempItem.Index;
                    FileNameTypeList[i].Index = tempInt;                    
                }
            }

            FileNameTypeList.Sort(delegate(FileNameTypeItem first, FileNameTypeItem second)
            {
                return first.Index.CompareTo(second.Index);
            });

            Disc_Op.ui_lsvFileNameList.Items.Refresh();

            OnPropertyChanged("PreviewFileName");
        }


        RelayCommand _chbListItemCheckUnCheckCommand;
        public ICommand ChbListItemCheckUnCheckCommand
        {
            get
            {
                if (_chbListItemCheckUnCheckCommand == null)
                {
                    _chbListItemCheckUnCheckCommand = new RelayCommand(param => ChbListItemCheckUnCheckCommand_execute(param as FileNameTypeItem), param => { return true; });
                }

                return _chbListItemCheckUnCheckCommand;
            }
        }
        /// <summary>
        /// Runs after a part's checkbox changes. If nothing is left checked, it warns and re-checks
        /// the selected row, or with no row selected the part just unchecked, keeping at least one
        /// part in the file name.
        /// </summary>
        public void ChbListItemCheckUnCheckCommand_execute(FileNameTypeItem item)
        {
            // 체크된 항목 없을 경우 메시지 창 띄우기
            if (!IsExistCheckedItem())
            {
                EvvinorMessageBox.Show(Res.MSG_ErrorNonSelected, Res.MNU_Notify);
                (CurrentFileNameItem ?? item).IsChecked = true;
            }

            OnPropertyChanged("PreviewFileName");
        }

        #endregion
    }
}

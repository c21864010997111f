/*
 * Backs the audio CD page. It lists the tracks of the disc in the plug-in's drive, hands them to the
 * host player through DiscPlayListProvider, ejects the disc, opens the ripping options and rips the
 * checked tracks with the host's rip engine, asking before an existing file is overwritten.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Evvinor.Interface.DiscEvent;
using Evvinor.Interface.Framework;
using Evvinor.Locale.Resources;
using Evvinor.MVVM;
using Evvinor.Plugin.Properties;

namespace Evvinor.Plugin.DiscRipping
{
    /// <summary>
    /// Holds the state of one disc page: the listed tracks, the album information looked up by the
    /// disc label, and a cancel flag shared with the background rip. GetDiscLabel lists the tracks
    /// and PlayCommand plays them. StartRipping hands a snapshot of the checked tracks to RipTracks
    /// on a worker thread.
    /// </summary>
    public class DiscRippingVM : ViewModelBase
    {
        readonly DiscRipping plugin;
        DiscHelper _discHelper;
        AlbumInfo _albumInfo;
        /// <summary>
        /// CancelRipping writes this on the calling thread and RipTracks reads it on the worker
        /// thread, and volatile makes each loop check see the latest write. It is checked only
        /// between tracks, so a track already handed to the ripper is finished.
        /// </summary>
        volatile bool _isCancelRipping;

        /// <summary>
        /// The page works through bindings alone and keeps nothing of its view.
        /// </summary>
        public DiscRippingVM(DiscRipping plugin, object view)
        {
            this.plugin = plugin;
        }

        #region Property

        /// <summary>
        /// The page binds to this one instance, and it is changed only through Clear and Add.
        /// </summary>
        ObservableCollection<RippingItem> _rippingItems = new ObservableCollection<RippingItem>();
        public ObservableCollection<RippingItem> RippingItems
        {
            get { return _rippingItems; }
        }

        /// <summary>
        /// Index of the selected row; PlayCommand_Execute ignores any value outside the list, such
        /// as -1.
        /// </summary>
        public int SelectedIndex { get; set; }

        string _discLabel = string.Empty;
        public string DiscLabel
        {
            get { return _discLabel; }
            set
            {
                _discLabel = value;
                OnPropertyChanged("DiscLabel");
            }
        }

        // The album information of the disc, when the host has any, offers these file-name parts.
        public bool IsAmgAlbumArtist
        {
            // These properties read only the current disc's album information or, for IsAmgArtist,
            // the artists of the listed tracks. All of them are false before a disc is read or
            // when the host gives no album information.
            get { return _albumInfo != null && !String.IsNullOrEmpty(_albumInfo.Artist); }
        }

        public bool IsAmgArtist
        {
            // GetDiscLabel copies the album artist into every track, so with those values this is
            // true only when the album artist is non-empty and at least one track is listed.
            get { return RippingItems.Any(item => !String.IsNullOrEmpty(item.Artist)); }
        }

        public bool IsAmgAlbumTitle
        {
            get { return _albumInfo != null && !String.IsNullOrEmpty(_albumInfo.Title); }
        }

        public bool IsAmgGenre
        {
            get { return _albumInfo != null && !String.IsNullOrEmpty(_albumInfo.Genre); }
        }

        #endregion

        #region Disc

        public DiscHelper GetDiscHelper(string driveLetter)
        {
            // The helper is created on the first call and reused after that; Dispose sets it back
            // to null, so the next call makes a new one.
            if (_discHelper == null)
            {
                _discHelper = new DiscHelper();
            }
            return _discHelper;
        }

        /// <summary>
        /// Reads the disc's label and lists its tracks, all checked for ripping.
        /// </summary>
        public void GetDiscLabel(string driveLetter)
        {
            DiscHelper helper = GetDiscHelper(driveLetter);
            DiscLabel = helper.GetLabel(driveLetter);
            // This may be null, and then each album field taken from it below is null.
            _albumInfo = plugin.PluginHost.GetAlbumInfo(DiscLabel);

            // Clearing first drops the previous disc's tracks and makes the numbering below start
            // at 1.
            RippingItems.Clear();
            foreach (string track in helper.GetTracks(driveLetter))
            {
                // TrackNumber is the count before the add plus one, so tracks are numbered in the
                // order GetTracks returns them: the third path gets 2 + 1 = 3. PlayLength is the
                // length that GetTrackLength returns, formatted by DiscRippingUtil.
                RippingItems.Add(new RippingItem
                {
                    IsChecked = true,
                    TrackNumber = RippingItems.Count + 1,
                    Title = Path.GetFileNameWithoutExtension(track),
                    Artist = _albumInfo == null ? null : _albumInfo.Artist,
                    AlbumTitle = _albumInfo == null ? null : _albumInfo.Title,
                    Genre = _albumInfo == null ? null : _albumInfo.Genre,
                    PlayLength = DiscRippingUtil.FormatDurationTime(helper.GetTrackLength(track)),
                    PathOnCDTrack = track
                });
            }
        }

        /// <summary>
        /// The page plays its own track list, so the host's playlist is turned off while the page
        /// is shown and turned back on when it is unloaded.
        /// </summary>
        public void ChangePlayListState(bool isEnabled)
        {
            plugin.Player.IsPlaylistEnabled = isEnabled;
        }

        public void OnPluginLoaded()
        {
            // The playlist is turned off before the disc is read, and it stays off even when no
            // drive letter is set.
            ChangePlayListState(false);
            if (!String.IsNullOrEmpty(plugin.DriveLetter))
            {
                GetDiscLabel(plugin.DriveLetter);
            }
        }

        public void UnloadPlugin()
        {
            // This only raises the cancel flag, so a running rip stops after its current track.
            CancelRipping();
        }

        public void Dispose()
        {
            // Stops a running rip the same way, then drops the helper.
            CancelRipping();
            _discHelper = null;
        }

        #endregion

        #region Command

        /// <summary>
        /// Each command is created on its first read and cached, and it can always run; the
        /// commands below follow the same pattern.
        /// </summary>
        RelayCommand _playCommand;
        public ICommand PlayCommand
        {
            get
            {
                if (_playCommand == null)
                {
                    _playCommand = new RelayCommand(param => PlayCommand_Execute(), param => { return true; });
                }
                return _playCommand;
            }
        }

        public void PlayCommand_Execute()
        {
            // The bounds check keeps a missing or stale selection from reaching the player.
            if (0 <= SelectedIndex && SelectedIndex < RippingItems.Count)
            {
                // The player gets the whole list, checked or not, and starts at the selected row.
                plugin.Player.Play(new DiscPlayListProvider(RippingItems), SelectedIndex);
            }
        }

        RelayCommand _discEjectCommand;
        public ICommand DiscEjectCommand
        {
            get
            {
                if (_discEjectCommand == null)
                {
                    _discEjectCommand = new RelayCommand(param => DiscEjectCommand_Execute(), param => { return true; });
                }
                return _discEjectCommand;
            }
        }

        public void DiscEjectCommand_Execute()
        {
            // The list and label are cleared after the eject so the page no longer shows the
            // removed disc.
            GetDiscHelper(plugin.DriveLetter).Eject(plugin.DriveLetter);
            RippingItems.Clear();
            DiscLabel = string.Empty;
        }

        RelayCommand _optionCommand;
        public ICommand OptionCommand
        {
            get
            {
                if (_optionCommand == null)
                {
                    _optionCommand = new RelayCommand(param => OptionCommand_Execute(), param => { return true; });
                }
                return _optionCommand;
            }
        }

        public void OptionCommand_Execute()
        {
            DiscRipping_Option window = new DiscRipping_Option();
            // The options get the first listed track, or an empty item when no disc is listed, so
            // they always have a track to work with.
            window.DataContext = new DiscRipping_OptionVM(this, plugin.PluginHost.Setting, plugin, window, _albumInfo)
            {
                Item = RippingItems.FirstOrDefault() ?? new RippingItem()
            };
            // ShowDialog blocks until the options window is closed.
            window.ShowDialog();
        }

        RelayCommand _ripCommand;
        public ICommand RipCommand
        {
            get
            {
                if (_ripCommand == null)
                {
                    _ripCommand = new RelayCommand(param => StartRipping(), param => { return true; });
                }
                return _ripCommand;
            }
        }

        RelayCommand _cancelRippingCommand;
        public ICommand CancelRippingCommand
        {
            get
            {
                if (_cancelRippingCommand == null)
                {
                    _cancelRippingCommand = new RelayCommand(param => CancelRipping(), param => { return true; });
                }
                return _cancelRippingCommand;
            }
        }

        #endregion

        #region Ripping

        /// <summary>
        /// Rips the checked tracks in the background, named and placed by the saved options.
        /// </summary>
        public Task StartRipping()
        {
            // This options view model is built without a window and only reads the saved options.
            // Every value is taken here, on the calling thread, before the worker starts.
            DiscRipping_OptionVM option = new DiscRipping_OptionVM(this, plugin.PluginHost.Setting, plugin, null, _albumInfo);
            // ToList takes a snapshot, so the worker never reads the bound collection while the
            // page may change it.
            List<RippingItem> items = RippingItems.Where(item => item.IsChecked).ToList();
            string folder = option.SaveFolderPath;
            int bitrate = DiscRippingUtil.GetBitrate(option.CurrentRippingTypeItem.Quality);
            Func<RippingItem, string> getFileName = option.FormatRippingName;

            // The flag is reset before the task starts, so an earlier cancel does not stop this
            // rip at once.
            _isCancelRipping = false;
            return Task.Run(() => RipTracks(items, folder, getFileName, bitrate));
        }

        /// <summary>
        /// Writes each track to folder under getFileName's name until the end or a cancel. An
        /// existing file is overwritten or skipped as the prompt answers; an answer for all is kept
        /// for the rest, and Cancel stops the rip.
        /// </summary>
        internal void RipTracks(IList<RippingItem> items, string folder, Func<RippingItem, string> getFileName, int bitrate)
        {
            // When either check fails, nothing is ripped and only a log line is written.
            if (!DiscRippingUtil.CheckDirectory(folder) || !DiscRippingUtil.IsAvailableRipping(folder))
            {
                plugin.EvvinorLogger.Log("[Disc Ripping] cannot rip into " + folder);
                return;
            }

            // Null until the user answers AllYes or AllNo; from then on that answer is used for
            // every later existing file without a prompt. Example: three tracks where the first
            // two files exist: AllNo on the first skips it, the second is skipped without asking,
            // and the third is ripped.
            DuplicateFileDialogResult? answerForAll = null;
            foreach (RippingItem item in items)
            {
                if (_isCancelRipping)
                {
                    break;
                }

                string target = Path.Combine(folder, getFileName(item));
                if (File.Exists(target))
                {
                    // The last argument tells the prompt whether only one track is being ripped.
                    DuplicateFileDialogResult answer = answerForAll ?? AskDuplicateFile(item, target, items.Count == 1);
                    if (answer == DuplicateFileDialogResult.Cancel)
                    {
                        break;
                    }
                    if (answer == DuplicateFileDialogResult.AllYes || answer == DuplicateFileDialogResult.AllNo)
                    {
                        answerForAll = answer;
                    }
                    // Even after Yes or AllYes, the track is skipped when
                    // DiscRippingUtil.IsCreateFile rejects the target.
                    if (answer == DuplicateFileDialogResult.No || answer == DuplicateFileDialogResult.AllNo || !DiscRippingUtil.IsCreateFile(target))
                    {
                        continue;
                    }
                }

                // Called on the worker thread for one track at a time.
                plugin.PluginHost.Ripper.Rip(item.PathOnCDTrack, target, bitrate);
                // The setting is read at each track, so a change made during the rip applies to
                // the remaining tracks.
                if (Settings.Default.IsRegistContentManager)
                {
                    plugin.PluginHost.RegistContentManager(target);
                }
            }
        }

        DuplicateFileDialogResult AskDuplicateFile(RippingItem item, string path, bool isOneItem)
        {
            // Cancel is the answer if the dialog code never assigns one.
            DuplicateFileDialogResult result = DuplicateFileDialogResult.Cancel;
            // RipTracks runs on a worker thread, and the dialog is created on the UI thread
            // through the dispatcher. Invoke blocks the worker until the lambda ends, so result is
            // set before it is returned.
            Application.Current.Dispatcher.Invoke(() =>
            {
                DuplicateFileNameDialog dialog = new DuplicateFileNameDialog();
                dialog.DataContext = new DuplicateFileNameDialogVM(item, path, isOneItem);
                // Closing the prompt without an answer stops the rip.
                dialog.CustomResult = DuplicateFileDialogResult.Cancel;
                plugin.PluginHost.MainUI.ShowPopup(dialog, Res.MNU_Notify);
                // CustomResult is read as soon as ShowPopup returns.
                result = dialog.CustomResult;
            });
            return result;
        }

        public void CancelRipping()
        {
            // This may be called when no rip is running; StartRipping clears the flag again.
            _isCancelRipping = true;
        }

        #endregion
    }
}

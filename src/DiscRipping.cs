/*
 * Registers the audio CD page with the host. The constructor builds the view and its
 * DiscRippingVM. Disc calls (IsAudioCD, Eject, CanCel) and lifecycle calls (LoadPlugin,
 * UnloadPlugin, Dispose) are passed to that view model when it exists. The playlist hooks do
 * nothing except block drags, and on close the list column headers and widths are written to user
 * settings.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GongSolutions.Wpf.DragDrop;
using Evvinor.Interface.Framework;
using Evvinor.Interface.MainUI;
using Evvinor.Interface.Multimedia.VideoTranscoding;
using Evvinor.Locale.Localization;
using Evvinor.Locale.Resources;
using Evvinor.Plugin.Properties;
using Evvinor.UI.Dialogs;
using Evvinor.Interface.DiscEvent;
using Evvinor.Interface.Multimedia.MediaPlay;

namespace Evvinor.Plugin.DiscRipping
{
	public class DiscRipping : PluginBase, IDiscHost
	{
        #region Player Properties

        /// <summary>
        /// Created lazily by PlaylistList, which never returns null.
        /// </summary>
        public ObservableCollection<IPluginPlaylist> _playlistList;

        public IPlayerControl Player
        {
            get { return this.PluginHost.Player; }
        }

        public ObservableCollection<IPluginPlaylist> PlaylistList
        {
            get
            {
                if (this._playlistList == null)
                {
                    this._playlistList = new ObservableCollection<IPluginPlaylist>();
                }
                return this._playlistList;
            }
        }

        public IPluginPlaylist SelectedPlaylist { get; set; } 
        #endregion

        /// <summary>
        /// Properties
        /// </summary>
        string _driveLetter = string.Empty;
        public string DriveLetter
        {
            get { return _driveLetter; }
            // Setting a non-empty letter immediately asks the view model to read that disc's
            // label; an empty value or a missing view model only stores the letter.
            set { 
                _driveLetter = value;

				if (!String.IsNullOrEmpty (_driveLetter)) {
					if (DiscRippingVM != null) {
						DiscRippingVM.GetDiscLabel(_driveLetter);
					}
				}            
			}
        }

        public DiscRippingVM DiscRippingVM { get; set; }

		public DiscRipping(IPluginHost pluginHost) : base(pluginHost)
		{
            this.PluginHost = pluginHost;
			this.PluginName = Res.MNU_AudioCD;
			this.PluginTreeIconPath = "pack://application:,,,/Evvinor.Theme;Component/Images/Main/sidebar_cd_icon.png";
            this.MainView = new DiscRippingView();

            // The view model receives both this plugin and the concrete view, so the view must be
            // created first.
            DiscRippingVM = new DiscRippingVM(this, (DiscRippingView)this.MainView);
            this.MainView.DataContext = DiscRippingVM;

        }

        public override void Dispose()
        {
			if (this.DiscRippingVM != null) {
                this.DiscRippingVM.Dispose();
			}

            // Clearing the reference makes later Eject, CanCel and IsAudioCD calls fall into their
            // null checks.
            this.DiscRippingVM = null;

			base.Dispose();
        }

        public object Clone()
        {
            // MemberwiseClone is shallow, so the copy shares the same view, view model and
            // playlist collection.
            return base.MemberwiseClone();
        }
		
		public override void LoadPlugin ()
		{
			if (this.MainView != null) {
				base.LoadPlugin ();
                // DataContext is set again after base.LoadPlugin, so the view keeps this view
                // model as its binding source.
                this.MainView.DataContext = this.DiscRippingVM;

				if (DiscRippingVM != null) {
					this.DiscRippingVM.OnPluginLoaded ();
				}
			}
		}

		public override void UnloadPlugin ()
		{
			if(DiscRippingVM != null) {
                DiscRippingVM.ChangePlayListState(true);
				this.DiscRippingVM.UnloadPlugin ();
			}
			base.UnloadPlugin ();
		}

		public bool IsAudioCD(string driveLetter)
		{
            // The disc check needs a non-empty letter and a live view model. On success the letter
            // is stored, and through the DriveLetter setter this also loads the disc label.
            if ( !string.IsNullOrEmpty(driveLetter) && this.DiscRippingVM != null && this.DiscRippingVM.GetDiscHelper(driveLetter).IsAudioCD(driveLetter))
            {
                this.DriveLetter = driveLetter;
                return true;
            }

            this.EvvinorLogger.Log(driveLetter + ":\\ 는 Audio CD 가아닙니다.");

            return false;
		}

		public void Eject()
		{
			if(DiscRippingVM != null) {
				DiscRippingVM.DiscEjectCommand_Execute();
			}
		}

		public void CanCel()
		{
			if (DiscRippingVM != null) {
				DiscRippingVM.CancelRipping ();
			}
		}

        #region Player

		public void OnPlaylistSelected(IPluginPlaylist playlist, bool isSelected) {
        }

        public void OnDeletePlaylist(IPluginPlaylist playlist)
        {
        }


        public void OnRenamePlaylist(IPluginPlaylist playlist, string newPlaylistName)
        {
        }

        public void AddPlaylistItems(IPluginPlaylist playlist, string[] files)
        {
        }

        public void OnDragOver(object dropInfo, IPluginPlaylist playlist)
        {
        }

        public void OnDrop(object dropInfo, IPluginPlaylist playlist)
        {
        }

		public void OnStartDrag(object dragInfo, IPluginPlaylist playlist)        
		{
			var info = dragInfo as DropInfo;
			if (info != null) {
				// Setting Effects to None stops items from being dragged out of the disc list.
				info.Effects = System.Windows.DragDropEffects.None;
			}
		}
        #endregion


		public override bool IsReadyToClose ()
		{
			// Both setting lists are cleared and refilled in the same loop, so entry i of the
			// header names matches entry i of the widths; a column with no header is skipped in
			// both.
			if (Settings.Default.RipColumnHeader != null) {
				Settings.Default.RipColumnHeaderSize.Clear ();
				Settings.Default.RipColumnHeader.Clear ();
				// column width 저장
				if (DiscRippingView.view != null) {
					foreach (var item in DiscRippingView.view.Columns) {
						if (item.Header != null) {
							Settings.Default.RipColumnHeader.Add(((DiscRippingView)this.MainView).GetResourceName(item.Header.ToString()));
							Settings.Default.RipColumnHeaderSize.Add (item.Width);
						}
					}
				}

				// A failed save is only logged, so closing still goes on to the base check.
				try {
					Settings.Default.Save ();
				} catch (Exception e) {
					this.EvvinorLogger.Log (String.Format ("[Disc Ripping] {0}", e.ToString ()));
				}
			}
			return base.IsReadyToClose ();
		}
	}
}

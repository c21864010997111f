/*
 * Stand-in for the host media player's plug-in framework (Evvinor.Interface.Framework): the plug-in
 * base class, the host the plug-in talks to, its logger, settings object and album information.
 * The host itself is not rebuilt; these do the plain work a plug-in needs and log to the console.
 * MainView is kept in an object field so that the class also loads where WPF is missing.
 */
using System;
using System.IO;
using System.Windows;
using Evvinor.Interface.MainUI;
using Evvinor.Interface.Multimedia.MediaPlay;
using Evvinor.Interface.Multimedia.VideoTranscoding;
using Evvinor.UI.Dialogs;

namespace Evvinor.Interface.Framework
{
    public interface IPlugin
    {
        IPluginHost PluginHost { get; set; }
    }

    public interface IPluginHost
    {
        IPlayerControl Player { get; }
        CommonDialog CommonDialog { get; }
        EnvironVar EnvironVar { get; }
        Setting Setting { get; }
        IMainUI MainUI { get; }
        AudioRipper Ripper { get; }
        AlbumInfo GetAlbumInfo(string discLabel);
        void RegistContentManager(string filePath);
    }

    public abstract class PluginBase : IPlugin, IDisposable
    {
        object _mainView;

        protected PluginBase(IPluginHost pluginHost)
        {
            PluginHost = pluginHost;
            EvvinorLogger = new EvvinorLogger();
        }

        public IPluginHost PluginHost { get; set; }
        public string PluginName { get; set; }
        public string PluginTreeIconPath { get; set; }
        public EvvinorLogger EvvinorLogger { get; private set; }

        public FrameworkElement MainView
        {
            get { return (FrameworkElement)_mainView; }
            set { _mainView = value; }
        }

        public virtual void LoadPlugin()
        {
            EvvinorLogger.Log("[Host] loaded " + PluginName);
        }

        public virtual void UnloadPlugin()
        {
            EvvinorLogger.Log("[Host] unloaded " + PluginName);
        }

        public virtual void Dispose()
        {
        }

        public virtual bool IsReadyToClose()
        {
            return true;
        }
    }

    public class EvvinorLogger
    {
        public void Log(string message)
        {
            Console.WriteLine(message);
        }
    }

    public class Setting
    {
    }

    public class AlbumInfo
    {
        public string Artist { get; set; }
        public string Title { get; set; }
        public string Genre { get; set; }
    }

    public class EnvironVar
    {
        public string DefaultAudioFolder { get; set; }
    }

    public class CommonDialog
    {
        public IOpenFolderDialog OpenFolderDlg { get; set; }
    }

    /// <summary>
    /// The host the plug-in is loaded into. It has no online album database, so GetAlbumInfo
    /// gives nothing unless AlbumInfo is set; registered content is only logged.
    /// </summary>
    public class PluginHost : IPluginHost
    {
        public PluginHost()
        {
            Player = new PlayerControl();
            CommonDialog = new CommonDialog { OpenFolderDlg = new OpenFolderDialog() };
            EnvironVar = new EnvironVar { DefaultAudioFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), "Evvinor") };
            Setting = new Setting();
            MainUI = new MainWindowUI();
            Ripper = new AudioRipper();
        }

        public IPlayerControl Player { get; set; }
        public CommonDialog CommonDialog { get; set; }
        public EnvironVar EnvironVar { get; set; }
        public Setting Setting { get; set; }
        public IMainUI MainUI { get; set; }
        public AudioRipper Ripper { get; set; }
        public AlbumInfo AlbumInfo { get; set; }

        public AlbumInfo GetAlbumInfo(string discLabel)
        {
            return AlbumInfo;
        }

        public void RegistContentManager(string filePath)
        {
            Console.WriteLine("[Host] content manager: " + filePath);
        }
    }
}

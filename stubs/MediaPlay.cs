/*
 * Stand-in for the host player's playlist interfaces (Evvinor.Interface.Multimedia.MediaPlay).
 * The player does not decode audio: it takes a playlist provider, moves to the asked index and
 * logs the path that the provider gives for it.
 */
using System;
using System.Collections;
using System.Windows.Media.Imaging;

namespace Evvinor.Interface.Multimedia.MediaPlay
{
    public interface IPluginPlaylist
    {
    }

    public abstract class PlaylistProviderBase
    {
        public IList Source { get; set; }
        public int CurrentIndex { get; set; }

        public int Total
        {
            get { return Source == null ? 0 : Source.Count; }
        }

        public abstract string Current { get; }
        public abstract BitmapImage Image { get; }
    }

    public interface IPlayerControl
    {
        bool IsPlaylistEnabled { get; set; }
        void Play(PlaylistProviderBase provider, int index);
    }

    public class PlayerControl : IPlayerControl
    {
        public PlayerControl()
        {
            IsPlaylistEnabled = true;
        }

        public bool IsPlaylistEnabled { get; set; }

        public void Play(PlaylistProviderBase provider, int index)
        {
            provider.CurrentIndex = index;
            Console.WriteLine("[Player] playing " + provider.Current);
        }
    }
}

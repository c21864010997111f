/*
 * Drives the plug-in against the three-track disc that TestDisc builds. The tests cover detecting
 * and listing drive X, refusing a drive that has no tracks, the load, unload and dispose cycle,
 * and eject. Each test builds its own disc and captures console output wherever the plug-in only
 * logs.
 */
using System.IO;
using System.Linq;
using Xunit;

public class DiscPageTests
{
    [Fact]
    public void AudioCdIsDetectedAndListedAndADriveWithoutTracksIsRefusedAndLogged()
    {
        using (TestDisc disc = new TestDisc())
        {
            Assert.True(disc.Plugin.IsAudioCD("X"));
            Assert.Equal("X", disc.Plugin.DriveLetter);
            Assert.Equal("Test Album", disc.Plugin.DiscRippingVM.DiscLabel);
            Assert.Equal(new[] { 1, 2, 3 }, disc.Plugin.DiscRippingVM.RippingItems.Select(i => i.TrackNumber));
            // Track 2 holds 352800 bytes, which at the CD audio rate of 176400 bytes a second is
            // two seconds, shown with padding spaces.
            Assert.Equal(" 00:02 ", disc.Plugin.DiscRippingVM.RippingItems[1].PlayLength);
            Assert.Equal(Path.Combine(disc.Folder, "disc", "Track02.cda"), disc.Plugin.DiscRippingVM.RippingItems[1].PathOnCDTrack);

            // TestDisc sets up a disc folder only for X, so Q has no tracks; the refusal shows
            // only in the log, which names the drive root.
            string log = TestDisc.CaptureConsole(() => Assert.False(disc.Plugin.IsAudioCD("Q")));
            Assert.Contains("Q:\\", log);
            // A refused drive leaves the earlier detected letter in place.
            Assert.Equal("X", disc.Plugin.DriveLetter);
        }
    }

    [Fact]
    public void LoadTurnsTheHostPlaylistOffAndUnloadAndDisposeRestoreAndRelease()
    {
        using (TestDisc disc = new TestDisc())
        {
            disc.Plugin.IsAudioCD("X");
            // Emptying the list first proves that loading relists the disc rather than keeping the
            // old items.
            disc.Plugin.DiscRippingVM.RippingItems.Clear();
            disc.Plugin.DiscRippingVM.OnPluginLoaded();
            Assert.False(disc.Host.Player.IsPlaylistEnabled);
            Assert.Equal(3, disc.Plugin.DiscRippingVM.RippingItems.Count);

            disc.Plugin.UnloadPlugin();
            Assert.True(disc.Host.Player.IsPlaylistEnabled);

            // After Dispose the view model is gone, and even X, whose folder still exists, is no
            // longer taken as an audio CD.
            disc.Plugin.Dispose();
            Assert.Null(disc.Plugin.DiscRippingVM);
            Assert.False(disc.Plugin.IsAudioCD("X"));
        }
    }

    [Fact]
    public void EjectClearsTheTrackList()
    {
        using (TestDisc disc = new TestDisc())
        {
            disc.Plugin.IsAudioCD("X");
            // Eject only logs, and the assertions below check that it also empties the track list
            // and the label.
            string log = TestDisc.CaptureConsole(disc.Plugin.Eject);
            Assert.Contains("ejected X", log);
            Assert.Empty(disc.Plugin.DiscRippingVM.RippingItems);
            Assert.Equal("", disc.Plugin.DiscRippingVM.DiscLabel);
        }
    }
}

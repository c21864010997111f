using System.IO;
using System.Linq;
using Evvinor.Plugin.DiscRipping;
using Evvinor.Plugin.Properties;
using Xunit;

public class RipTests
{
    /// <summary>
    /// Builds each output name from track number, a dash, the title and .mp3; the titles come out
    /// as the track file names, giving for example 1-Track01.mp3.
    /// </summary>
    static string Name(RippingItem item)
    {
        return item.TrackNumber + "-" + item.Title + ".mp3";
    }

    [Fact]
    public void RipWritesEachCheckedTrackAndRegistersItWhenAsked()
    {
        using (TestDisc disc = new TestDisc())
        {
            disc.Plugin.IsAudioCD("X");
            DiscRippingVM vm = disc.Plugin.DiscRippingVM;
            // With track 2 unchecked and only checked items passed, 2-Track02.mp3 must not be
            // written.
            vm.RippingItems[1].IsChecked = false;
            Settings.Default.IsRegistContentManager = true;
            string target = Path.Combine(disc.Folder, "out");

            string log = TestDisc.CaptureConsole(() => vm.RipTracks(vm.RippingItems.Where(i => i.IsChecked).ToList(), target, Name, 192));
            // The setting is shared through Settings.Default, so it is turned back off for the
            // other tests.
            Settings.Default.IsRegistContentManager = false;

            Assert.Equal(new[] { "1-Track01.mp3", "3-Track03.mp3" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(f => f));
            // The stub copies rather than encodes, so track 3's 529200 bytes arrive unchanged
            // whatever the bitrate.
            Assert.Equal(176400 * 3, new FileInfo(Path.Combine(target, "3-Track03.mp3")).Length);
            Assert.Contains("content manager: " + Path.Combine(target, "3-Track03.mp3"), log);
        }
    }

    [Fact]
    public void CancelDuringARipLeavesTheRestUnwritten()
    {
        using (TestDisc disc = new TestDisc())
        {
            disc.Plugin.IsAudioCD("X");
            DiscRippingVM vm = disc.Plugin.DiscRippingVM;
            // RipCompleted fires after the first copy, so cancelling there must keep tracks 2 and
            // 3 from being written.
            disc.Host.Ripper.RipCompleted += path => disc.Plugin.CanCel();
            string target = Path.Combine(disc.Folder, "out");

            vm.RipTracks(vm.RippingItems, target, Name, 192);

            Assert.Equal(new[] { "1-Track01.mp3" }, Directory.GetFiles(target).Select(Path.GetFileName));
        }
    }

    [Fact]
    public void RipIntoAFolderThatCannotBeMadeWritesNothingAndLogs()
    {
        using (TestDisc disc = new TestDisc())
        {
            disc.Plugin.IsAudioCD("X");
            DiscRippingVM vm = disc.Plugin.DiscRippingVM;
            // A plain file where a folder is expected makes blocker/out impossible to create.
            string blocker = Path.Combine(disc.Folder, "file");
            File.WriteAllText(blocker, "");

            string log = TestDisc.CaptureConsole(() => vm.RipTracks(vm.RippingItems, Path.Combine(blocker, "out"), Name, 192));

            Assert.Contains("cannot rip into", log);
            // Only the blocker sits at the top of the disc's temp folder, so no track was written
            // beside it.
            Assert.Single(Directory.GetFiles(disc.Folder));
        }
    }
}

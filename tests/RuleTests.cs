/*
 * Checks the plug-in's rule and formatting helpers without a disc. It covers how a file-name
 * part's checked flag and position are stored as one settings string, the texts of the
 * duplicate-file prompt, and DiscRippingUtil's formatting, parsing with fallbacks and folder
 * checks. Files it makes go under the temp folder and are removed in finally blocks.
 */
using System;
using System.IO;
using Evvinor.Locale.Resources;
using Evvinor.Plugin.DiscRipping;
using Evvinor.Plugin.Properties;
using Xunit;

public class RuleTests
{
    [Fact]
    public void FileNamePartSettingsRoundTripAndDefaultToDistinctPositionsWithTrackNoAndTitleChecked()
    {
        // The stored value True:2 reads as checked at position 2, and GetSettingValue writes back
        // a string that Parse reads as the same flag and index.
        FileNameTypeItem item = FileNameTypeItem.Parse(FileNameType.Genre, "Genre", "True:2");
        Assert.True(item.IsChecked);
        Assert.Equal(2, item.Index);
        item.IsChecked = false;
        item.Index = 5;
        FileNameTypeItem back = FileNameTypeItem.Parse(FileNameType.Genre, "Genre", item.GetSettingValue());
        Assert.False(back.IsChecked);
        Assert.Equal(5, back.Index);

        // With an empty stored value, Parse called with these flags gives a checked TrackNo item.
        Assert.True(FileNameTypeItem.Parse(FileNameType.TrackNo, "", "", true, false).IsChecked);

        // The seven default settings must take positions 0 to 6 in this order, so no two parts
        // share a position, and only TrackNo and Title are checked.
        string[] defaults = { "AlbumArtist", "TrackArtist", "AlbumTitle", "TrackNo", "Title", "Genre", "Bitrate" };
        for (int i = 0; i < defaults.Length; i++)
        {
            // DefaultValue is the string the settings class falls back to when nothing has been
            // saved.
            string value = (string)Settings.Default.Properties[defaults[i]].DefaultValue;
            Assert.Equal(i, FileNameTypeItem.ValueOfIndex(value));
            Assert.Equal(defaults[i] == "TrackNo" || defaults[i] == "Title", FileNameTypeItem.ValueOfBool(value));
        }
    }

    [Fact]
    public void DuplicatePromptTextsDescribeTheExistingFile()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".mp3");
        // 1536 bytes divided by 1024 is 1.5 KB, the size the prompt must show with up to two
        // decimals.
        File.WriteAllBytes(path, new byte[1536]);
        try
        {
            DuplicateFileNameDialogVM vm = new DuplicateFileNameDialogVM(new RippingItem(), path, true);
            Assert.Equal(String.Format(Res.MSG_AlreadyFile, Path.GetFileName(path)), vm.LocalFileName);
            Assert.Contains(Path.GetFileName(path), vm.LocalFileName);
            Assert.Equal(String.Format("{0:0.##} KB", 1.5), vm.LocalFileSize);
            // Only the long date is checked, so the time part of the text is not pinned.
            Assert.Contains(File.GetLastWriteTime(path).ToLongDateString(), vm.LocalFileModifiedDate);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void UtilFormatsDurationsSizesAndBitrates()
    {
        // Minutes and seconds show as two digits inside single spaces; hours appear once there is
        // at least an hour, as 3725 s is 1 h 2 min 5 s.
        Assert.Equal(" 00:00 ", DiscRippingUtil.FormatDurationTime(0));
        Assert.Equal(" 01:15 ", DiscRippingUtil.FormatDurationTime(75));
        Assert.Equal(" 01:02:05 ", DiscRippingUtil.FormatDurationTime(3725));
        // 1024 bytes still shows as bytes, while 2097152, which is 2 × 1024 × 1024, shows as 2 MB.
        Assert.Equal("1024 B", DiscRippingUtil.GetFileSize(1024));
        Assert.Equal("2 MB", DiscRippingUtil.GetFileSize(2097152));
        Assert.Equal(320, DiscRippingUtil.GetBitrate(MusicQuality.HIGH2));
        // For WAV the text is the CD rate of 44100 × 16 × 2 = 1411200 bit/s rather than HIGH2's
        // 320, while OGG follows the quality.
        Assert.Equal("1411.2K", DiscRippingUtil.GetBitrateText(MusicQuality.HIGH2, MusicType.WAV));
        Assert.Equal("256K", DiscRippingUtil.GetBitrateText(MusicQuality.HIGH1, MusicType.OGG));
    }

    [Fact]
    public void UtilReadsTypeAndQualityTextsWithFallbacks()
    {
        Assert.Equal(MusicType.MP3HD, DiscRippingUtil.GetMusicType("MP3HD"));
        // An unknown type text such as flac falls back to MP3, and a null quality falls back to
        // LOW.
        Assert.Equal(MusicType.MP3, DiscRippingUtil.GetMusicType("flac"));
        Assert.Equal(MusicQuality.HIGH1, DiscRippingUtil.GetMusicQuality("HIGH1"));
        Assert.Equal(MusicQuality.LOW, DiscRippingUtil.GetMusicQuality(null));
        // MP3HD shares the .mp3 extension.
        Assert.Equal(".mp3", DiscRippingUtil.GetAudioFormat(MusicType.MP3HD));
        Assert.Equal(".wma", DiscRippingUtil.GetAudioFormat(MusicType.WMA));
    }

    [Fact]
    public void UtilFolderChecksMakeMissingFoldersAndRefuseImpossibleOnes()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        try
        {
            // The parent folder does not exist yet either, so CheckDirectory has to create both
            // levels.
            Assert.True(DiscRippingUtil.CheckDirectory(Path.Combine(folder, "a")));
            Assert.True(Directory.Exists(Path.Combine(folder, "a")));
            File.WriteAllText(Path.Combine(folder, "f"), "");
            // A file in the path makes the folder impossible to create, and CheckDirectory reports
            // false rather than throwing.
            Assert.False(DiscRippingUtil.CheckDirectory(Path.Combine(folder, "f", "b")));
            Assert.True(DiscRippingUtil.IsAvailableRipping(folder));
        }
        finally
        {
            // The recursive delete removes the created folder and file even when an assertion
            // fails.
            Directory.Delete(folder, true);
        }
    }
}

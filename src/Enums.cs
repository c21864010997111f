/*
 * The choices of the ripping options (format, quality, delimiter, file-name parts) and the
 * answers of the duplicate-file prompt.
 */
namespace Evvinor.Plugin.DiscRipping
{
    public enum MusicType { MP3, AAC, OGG, WAV, WMA, MP3HD }

    public enum MusicQuality { LOW, NORMAL, HIGH1, HIGH2 }

    public enum Delimiter { Dash, Sapce, Period, Underscore, None }

    public enum FileNameType { AlbumArtist, TrackArtist, AlbumTitle, TrackNo, Title, Genre, Bitrate }

    public enum DuplicateFileDialogResult { Yes, AllYes, No, AllNo, Cancel }
}

/*
 * One track of the audio CD as the page lists it and the rip names it.
 */
namespace Evvinor.Plugin.DiscRipping
{
    public class RippingItem
    {
        public bool IsChecked { get; set; }
        public int TrackNumber { get; set; }
        public string Title { get; set; }
        public string Artist { get; set; }
        public string AlbumTitle { get; set; }
        public string Genre { get; set; }
        public string PlayLength { get; set; }
        public string PathOnCDTrack { get; set; }
    }
}

/*
 * Exposes the disc's track list to the host player by mapping the player's current index to the CD
 * track path of a RippingItem.
 */
using Evvinor.Interface.Multimedia.MediaPlay;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;

namespace Evvinor.Plugin.DiscRipping
{
    public class DiscPlayListProvider : PlaylistProviderBase
    {
        public DiscPlayListProvider(IList items)
        {
            this.Source = items;
        }

        public override string Current
        {
            get
            {
                // An out-of-range index gives null, while an in-range index on a source that is
                // not an ObservableCollection of RippingItem gives an empty string.
                if (0 <= this.CurrentIndex && this.CurrentIndex < this.Total)
                {
                    ObservableCollection<RippingItem> rippingItems = this.Source as ObservableCollection<RippingItem>;
                    if (rippingItems != null)
                    {
                        return rippingItems[this.CurrentIndex].PathOnCDTrack;
                    }
                    return string.Empty;
                }
                return null;
            }
        }
			
		public override BitmapImage Image {
			get {
				return null;
			}
		}
    }
}

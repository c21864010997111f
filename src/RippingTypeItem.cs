/*
 * One entry of the format/quality choice in the ripping options.
 */
namespace Evvinor.Plugin.DiscRipping
{
    public class RippingTypeItem
    {
        public RippingTypeItem(MusicType type, MusicQuality quality, string name)
        {
            Type = type;
            Quality = quality;
            Name = name;
        }

        public MusicType Type { get; private set; }
        public MusicQuality Quality { get; private set; }
        public string Name { get; private set; }
    }
}

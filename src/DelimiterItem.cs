/*
 * One entry of the delimiter choice in the ripping options. ToString gives the separator itself,
 * the form that the Delimiter setting stores and GetDelimiter reads back.
 */
namespace Evvinor.Plugin.DiscRipping
{
    public class DelimiterItem
    {
        public DelimiterItem(Delimiter type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        public Delimiter Type { get; private set; }
        public string Name { get; private set; }
        public string Value { get; private set; }

        public override string ToString()
        {
            return Value;
        }
    }
}

// Stand-in for ExifLibrary.ExifProperty and ExifPropertyCollection: a tag's value, looked up (or added) by tag
using System.Collections.Generic;

namespace ExifLibrary
{
    public class ExifProperty
    {
        public ExifTag Tag { get; private set; }
        public object Value { get; set; }

        internal ExifProperty(ExifTag tag, object value)
        {
            Tag = tag;
            Value = value;
        }
    }

    public class ExifPropertyCollection
    {
        internal Dictionary<ExifTag, ExifProperty> items = new Dictionary<ExifTag, ExifProperty>();

        public ExifProperty this[ExifTag tag]
        {
            get
            {
                ExifProperty property;
                if (!items.TryGetValue(tag, out property))
                {
                    property = new ExifProperty(tag, null);
                    items[tag] = property;
                }
                return property;
            }
        }
    }
}

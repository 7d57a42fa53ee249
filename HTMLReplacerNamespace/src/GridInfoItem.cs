/*
 * Holds four strings that describe one grid field: a component name, a field name, a format and a
 * data type, all set by the constructor.
 */
namespace HTMLReplacerNamespace
{
    public class GridInfoItem
    {
        public string ComponentName;
        public string FieldName;
        public string Format;
        public string DataType;
        public GridInfoItem(string componentName, string fieldName, string format, string dataType)
        {
            ComponentName = componentName;
            FieldName = fieldName;
            Format = format;
            DataType = dataType;
        }
    }
}

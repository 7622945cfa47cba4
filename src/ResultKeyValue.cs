/*
 * Holds a key, a value and a property string as one mutable record, filled either by the
 * three-argument constructor or by setting the properties after the empty constructor.
 */
namespace WinKeyWord.DataLib
{
    public class ResultKeyValue
    {
        string keyField;

        string valueField;

        string propertyField;

        public ResultKeyValue(string key, string value, string property)
        {
            // Assigns through the setters, which store each argument unchanged, nulls included.
            Key = key;
            Value = value;
            Property = property;
        }

        /// <summary>
        /// Leaves all three strings null until they are set.
        /// </summary>
        public ResultKeyValue()
        {

        }

        public string Key
        {
            get
            {
                return keyField;
            }
            set
            {
                keyField = value;
            }
        }

        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }

        public string Property
        {
            get
            {
                return propertyField;
            }
            set
            {
                propertyField = value;
            }
        }
    }
}

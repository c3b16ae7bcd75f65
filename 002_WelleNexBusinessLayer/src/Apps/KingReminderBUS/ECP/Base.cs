using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP
{
    #region Base

    /// <summary>
    /// Schreibt und liest ein Objekt als XML unter den Namen seiner XMLName-Attribute
    /// (Klasse: Wurzelelement, Eigenschaft: Kindelement; Enums als Zahl, Datum und Zahlen unabhängig von der Kultur).
    /// </summary>
    public abstract class Base<T> where T : Base<T>, new()
    {
        public string ToXml()
        {
            return ToElement(this, NameOf(GetType())).ToString(SaveOptions.DisableFormatting);
        }

        public static T FromXml(string xml)
        {
            return (T)FromElement(XElement.Parse(xml), typeof(T));
        }

        #region private methods

        private static string NameOf(Type type)
        {
            var attr = (XMLNameAttribute)Attribute.GetCustomAttribute(type, typeof(XMLNameAttribute));
            return attr == null ? type.Name : attr.XmlName;
        }

        private static XElement ToElement(object obj, string name)
        {
            var element = new XElement(name);
            foreach (var p in obj.GetType().GetProperties())
            {
                var attr = (XMLNameAttribute)Attribute.GetCustomAttribute(p, typeof(XMLNameAttribute));
                if (attr == null) continue;

                object value = p.GetValue(obj, null);
                if (!attr.IsArray)
                    element.Add(new XElement(attr.XmlName, ToText(value)));
                else if (value != null)
                    foreach (object item in (Array)value)
                        element.Add(ToElement(item, attr.XmlName));
            }
            return element;
        }

        private static object FromElement(XElement element, Type type)
        {
            object obj = Activator.CreateInstance(type);
            foreach (var p in type.GetProperties())
            {
                var attr = (XMLNameAttribute)Attribute.GetCustomAttribute(p, typeof(XMLNameAttribute));
                if (attr == null) continue;

                if (attr.IsArray)
                {
                    Type itemType = p.PropertyType.GetElementType();
                    object[] items = element.Elements(attr.XmlName).Select(e => FromElement(e, itemType)).ToArray();
                    Array array = Array.CreateInstance(itemType, items.Length);
                    Array.Copy(items, array, items.Length);
                    p.SetValue(obj, array, null);
                }
                else if (element.Element(attr.XmlName) != null)
                    p.SetValue(obj, FromText(element.Element(attr.XmlName).Value, p.PropertyType), null);
            }
            return obj;
        }

        private static string ToText(object value)
        {
            if (value == null) return "";
            if (value is Enum) return Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture);
            if (value is DateTime) return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Unspecified);
            if (value is bool) return XmlConvert.ToString((bool)value);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.ToObject(type, int.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(DateTime)) return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Unspecified);
            if (type == typeof(bool)) return XmlConvert.ToBoolean(text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        #endregion
    }

    #endregion
}

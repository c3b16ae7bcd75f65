using System;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP
{
    #region XMLNameAttribute

    /// <summary>
    /// Name des XML-Elements einer Klasse oder Eigenschaft für Base&lt;T&gt;;
    /// isArray: die Eigenschaft ist ein Array, jedes Element wird als eigenes XML-Element dieses Namens geschrieben.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class XMLNameAttribute : Attribute
    {
        public XMLNameAttribute(string xmlName, bool isArray)
        {
            XmlName = xmlName;
            IsArray = isArray;
        }

        public string XmlName { get; private set; }

        public bool IsArray { get; private set; }
    }

    #endregion
}

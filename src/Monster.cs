using System;
using System.Xml.Serialization;

[Serializable]
public class Monster
{
    /// <summary>
    /// Will be serialized as an 
    /// XML attribute instead of an XML element (due to the 
    /// XmlAttribute directive)
    /// </summary>
    [XmlAttribute("name")]
    public String Name;

    /// <summary>
    /// Will be serialized as an XML element
    /// </summary>
    public Int32 Health;
}

/*
 * Declares a contract for turning an object into a byte list or an XML element and for reloading
 * it from XML.
 */
namespace SELTEZA.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    internal interface ISerialization
    {
        List<byte> Serialize();
        XmlElement SerializeXML(XmlDocument xmldoc);
        Exception LoadFromXML(XmlElement XMLdata, object param);
    }
}

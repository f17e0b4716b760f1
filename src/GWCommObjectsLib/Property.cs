/*
 * Name, value and type of one property, written as the name, value and Type attributes of its
 * element.
 */
using System.Xml.Serialization;

namespace GatewayCommObjects
{
    public class Property
    {
        [XmlAttribute(AttributeName="name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }
        [XmlAttribute]
        public string Type { get; set; }
    }
}

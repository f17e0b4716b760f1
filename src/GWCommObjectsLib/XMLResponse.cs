/*
 * Response root with ID, ClientID and Result attributes and one nested Entity element, laid out
 * for XmlSerializer.
 */
using System.Xml.Serialization;
namespace GatewayCommObjects
{
    [XmlRoot(Namespace = "")]
    public class XMLResponse
    {
        [XmlAttribute(AttributeName = "ID")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "ClientID")]
        public string ClientID { get; set; }
        [XmlAttribute]
        public string Result { get; set; }
        [XmlElement]
        public Entity Entity { get; set; }

     }
}

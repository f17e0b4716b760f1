using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace GatewayCommObjects
{
    /// <summary>
    /// The root element is written without a namespace.
    /// </summary>
    [XmlRoot(Namespace="")]
    public class XMLRequest
    {
        /// <summary>
        /// Initializes a new instance without creating the collection
        /// </summary>
        public XMLRequest()
        {
            // Queries stays null until AddQuery is called. `new XMLRequest()` binds here rather
            // than to the optional-argument overload.
            this.Queries = null;
        }
        public XMLRequest(bool InitCollection= false)
        {
            Queries = null;
            if (InitCollection) this.Queries = new Collection<Query>();
        }

        /// <summary>
        /// Add new Query to Query collection Before Serializing for the request
        /// </summary>
        /// <param name="NewQuery"></param>
        public void AddQuery(Query NewQuery)
        {
            // Created on first use. A null query is not rejected and is added as-is.
            if (this.Queries == null) this.Queries = new Collection<Query>();
            this.Queries.Add(NewQuery);
        }
        [XmlAttribute(AttributeName = "ID")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName="ClientID")]
        public string ClientId { get; set; }
        /// <summary>
        /// Status is an int, so it is always written, as 0 when unset. Null Id and ClientId are
        /// left out.
        /// </summary>
        [XmlAttribute]
        public int Status { get; set; }
        [XmlArray]
        public Collection<Query> Queries { get; set; }
    }
}

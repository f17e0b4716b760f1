/*
 * One query of a request: its QueryType, written as the Type attribute, and the entities it
 * targets, held in a collection the constructor creates.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace GatewayCommObjects
{
    public class Query
    {
        private QueryType m_type;

        public Query()
        {
            this.Entities = new Collection<Entity>();
        }

        [XmlAttribute]
        public QueryType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        [XmlArrayItem]
        public Collection<Entity> Entities { get; set; }
    }
}

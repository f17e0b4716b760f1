using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace GatewayCommObjects
{
  
  
    /// <summary>
    /// Serialized node of the request tree. A null Properties or Entities list is left out of the
    /// XML rather than written as an empty element.
    /// </summary>
    public class Entity
    {
        /// <summary>
        /// Initializes a new instance without creating the lists
        /// </summary>
        public Entity()
        {
            // `new Entity()` binds to this overload, not to the optional-argument one, so both
            // lists stay null. XmlSerializer also uses this constructor.
            this.Properties = null;
            this.Entities = null;
        }

        /// <summary>
        /// Constructor method to set the list for serialization
        /// </summary>
        /// <param name="InitArrays"></param>
        public Entity(bool InitArrays=false)
        {
            this.Properties = null;
            this.Entities = null;
            if (InitArrays)
            {
                this.Properties = new Collection<Property>();
                this.Entities = new Collection<Entity>();
            }
            
        }

        /// <summary>
        /// Add a new Entity to the list of entities
        /// </summary>
        /// <param name="NewEntity"></param>
        public void AddEntity(Entity NewEntity)
        {
            // Null children are dropped silently, and the list is only created on the first real
            // child.
            if (NewEntity == null) return;
            if (this.Entities == null) this.Entities = new Collection<Entity>();
            this.Entities.Add(NewEntity);
        }
        [XmlAttribute(AttributeName = "ID")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "allProperties")]
        public string AllProperties { get; set; }
        [XmlArray]
        public Collection<Property> Properties { get; set; }
        [XmlArray]
        public Collection<Entity> Entities { get; set; }             
    }
}

/*
 * Uses xUnit facts to check the XML that GWCommAPI.CreateRequest builds for read, ping,
 * command-action and write requests, and the APIError it returns for input it cannot build. The
 * two helpers fix the constant constructor arguments and walk to the first entity of the first
 * query, so each fact varies only request type, query type, room, command name and written data.
 * ObjectModelTests check that XMLResponse reads from XML and that a hand-built XMLRequest writes
 * to XML through XmlSerializer.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Xunit;

namespace GatewayCommObjects.Tests
{
    /// <summary>
    /// Requests built by GWCommAPI.CreateRequest, as a back end asks for them.
    /// </summary>
    public class GWCommAPITests
    {
        /// <summary>
        /// Fixes the controller at "5", the command ID at "7" and the three "0" arguments, so the
        /// expected IDs below are "5.&lt;room&gt;" and "7".
        /// </summary>
        private static XElement Create(eRequestType RequestType, string QueryType, string Room, string CommandName, XElement DataToWrite = null)
        {
            return new GWCommAPI().CreateRequest(new clsRequestData(RequestType, QueryType, "5", Room, "7", CommandName, "0", "0", "0", DataToWrite));
        }

        /// <summary>
        /// Element takes the first match at each level, so this returns the first entity of the
        /// first query; a missing level returns null and the next call throws
        /// NullReferenceException.
        /// </summary>
        private static XElement ConnectionEntity(XElement Request)
        {
            return Request.Element("Queries").Element("Query").Element("Entities").Element("Entity");
        }

        [Fact]
        public void ReadRequestNestsTheCommandInTheControllerRoom()
        {
            XElement request = Create(eRequestType.RequestTypeRead, "GET", "12", "Temperature");

            Assert.Equal("XMLRequest", request.Name.LocalName);
            Assert.Equal("GET", (string)request.Element("Queries").Element("Query").Attribute("Type"));
            XElement controller = ConnectionEntity(request);
            Assert.Equal("Controller", (string)controller.Attribute("name"));
            Assert.Equal("5.12", (string)controller.Attribute("ID"));
            // The attribute holds the text "False", so it is compared as a string.
            Assert.Equal("False", (string)controller.Attribute("allProperties"));
            // Single() also requires the controller to carry exactly one nested Entity, and throws
            // otherwise.
            XElement command = controller.Element("Entities").Elements("Entity").Single();
            Assert.Equal("Temperature", (string)command.Attribute("name"));
            Assert.Equal("7", (string)command.Attribute("ID"));

            // a room of "0" addresses the controller itself
            XElement ping = ConnectionEntity(Create(eRequestType.RequestTypePing, "GET", "0", "Temperature"));
            // Worked example: room "0" gives ID "5", not "5.0".
            Assert.Equal("5", (string)ping.Attribute("ID"));
        }

        [Fact]
        public void CommandActionGoesToTheGatewayExceptVirtualTableRooms()
        {
            XElement request = Create(eRequestType.RequestTypeRead, "COMMAND_ACTION", "12", "ResetRoom");

            Assert.Equal("COMMAND_ACTION", (string)request.Element("Queries").Element("Query").Attribute("Type"));
            XElement gateway = ConnectionEntity(request);
            Assert.Equal("Gateway", (string)gateway.Attribute("name"));
            // The gateway ID "1" does not depend on the controller "5" or the room "12" passed in.
            Assert.Equal("1", (string)gateway.Attribute("ID"));
            Assert.Equal("ResetRoom", (string)gateway.Element("Entities").Element("Entity").Attribute("name"));

            // VirtualTableRooms is the exception: the same COMMAND_ACTION query goes to the
            // controller "5.12".
            XElement controller = ConnectionEntity(Create(eRequestType.RequestTypeRead, "COMMAND_ACTION", "12", "VirtualTableRooms"));
            Assert.Equal("Controller", (string)controller.Attribute("name"));
            Assert.Equal("5.12", (string)controller.Attribute("ID"));
        }

        [Fact]
        public void WriteRequestSetsTheCallersDataOnTheController()
        {
            XElement data = new XElement("Entity", new XAttribute("name", "SetPoint"), new XAttribute("ID", "3"));

            // GET is passed on purpose; the next assertion shows a write request yields SET
            // whatever query type is given.
            XElement request = Create(eRequestType.RequestTypeWrite, "GET", "12", "Temperature", data);

            Assert.Equal("SET", (string)request.Element("Queries").Element("Query").Attribute("Type"));
            XElement controller = ConnectionEntity(request);
            Assert.Equal("Controller", (string)controller.Attribute("name"));
            Assert.Equal("5.12", (string)controller.Attribute("ID"));
            // Single() on Elements() requires the written data to be the controller's only child,
            // with no Entities wrapper around it.
            XElement written = controller.Elements().Single();
            // DeepEquals compares names, attributes and children, so the written element must
            // match the caller's element in structure.
            Assert.True(XNode.DeepEquals(data, written));
        }

        [Fact]
        public void RequestsThatCannotBeBuiltReturnAnAPIError()
        {
            // A null request data object must come back as an APIError element, not as an
            // exception.
            XElement error = new GWCommAPI().CreateRequest(null);

            Assert.Equal("APIError", error.Name.LocalName);
            Assert.Equal("ERROR", (string)error.Element("ERROR"));
            Assert.Equal("GWCommAPI", (string)error.Element("sClassName"));
            Assert.Equal("CreateRequest", (string)error.Element("sMethodName"));
            Assert.Equal("Invalid Request", (string)error.Element("sFreeText"));

            // An unknown query type also yields APIError, and sErrDescription must quote the
            // rejected value.
            XElement unknownQuery = Create(eRequestType.RequestTypeRead, "FETCH", "12", "Temperature");

            Assert.Equal("APIError", unknownQuery.Name.LocalName);
            Assert.Contains("FETCH", (string)unknownQuery.Element("sErrDescription"));
        }
    }

    /// <summary>
    /// The XML object model, read from and written to XML as callers do.
    /// </summary>
    public class ObjectModelTests
    {
        [Fact]
        public void ResponseXmlReadsIntoXMLResponse()
        {
            string xml =
                "<XMLResponse ID=\"9\" ClientID=\"backend\" Result=\"OK\">" +
                "<Entity ID=\"5.12\" name=\"Controller\">" +
                "<Properties><Property name=\"Temp\" value=\"21.5\" Type=\"float\" /></Properties>" +
                "<Entities><Entity ID=\"7\" name=\"Temperature\" allProperties=\"True\" /></Entities>" +
                "</Entity></XMLResponse>";

            XMLResponse response = (XMLResponse)new XmlSerializer(typeof(XMLResponse)).Deserialize(new StringReader(xml));

            Assert.Equal("9", response.Id);
            Assert.Equal("backend", response.ClientID);
            Assert.Equal("OK", response.Result);
            Assert.Equal("5.12", response.Entity.Id);
            Assert.Equal("Controller", response.Entity.Name);
            // Assert.Single returns the only element and fails on zero or several items.
            Property property = Assert.Single(response.Entity.Properties);
            Assert.Equal("Temp", property.Name);
            Assert.Equal("21.5", property.Value);
            Assert.Equal("float", property.Type);
            Entity nested = Assert.Single(response.Entity.Entities);
            Assert.Equal("7", nested.Id);
            Assert.Equal("Temperature", nested.Name);
            // AllProperties is compared as the string "True" taken straight from the attribute.
            Assert.Equal("True", nested.AllProperties);
        }

        [Fact]
        public void HandBuiltRequestSerializes()
        {
            Entity controller = new Entity { Id = "5", Name = "Controller", AllProperties = "True" };
            controller.AddEntity(new Entity { Id = "7", Name = "Temperature" });
            controller.AddEntity(null);
            Query query = new Query { Type = QueryType.GET };
            // Entities is used without being assigned, so a new Query already holds a usable
            // collection.
            query.Entities.Add(controller);
            XMLRequest xmlRequest = new XMLRequest { Id = "1", ClientId = "backend" };
            xmlRequest.AddQuery(query);

            StringWriter writer = new StringWriter();
            // Writing to a string and parsing it back lets the assertions read the XML as
            // serialized, not the objects.
            new XmlSerializer(typeof(XMLRequest)).Serialize(writer, xmlRequest);
            XElement request = XElement.Parse(writer.ToString());

            Assert.Equal("1", (string)request.Attribute("ID"));
            Assert.Equal("backend", (string)request.Attribute("ClientID"));
            // Single() requires AddQuery to have added exactly one Query.
            XElement query0 = request.Element("Queries").Elements("Query").Single();
            Assert.Equal("GET", (string)query0.Attribute("Type"));
            XElement entity = query0.Element("Entities").Elements("Entity").Single();
            Assert.Equal("True", (string)entity.Attribute("allProperties"));
            // AddEntity(null) adds nothing
            XElement nested = entity.Element("Entities").Elements("Entity").Single();
            Assert.Equal("Temperature", (string)nested.Attribute("name"));
        }
    }
}

/*
 * Builds a read, a command-action and a write request through one GWCommAPI instance and prints
 * the XML each returns. It then deserializes a fixed response string into the XMLResponse object
 * model and prints the top entity, its properties and its nested entities.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using GatewayCommObjects;

namespace GWCommExample
{
    /// <summary>
    /// A back end building gateway requests with GWCommAPI and reading a gateway response.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            GWCommAPI api = new GWCommAPI();

            Console.WriteLine("Read request:");
            // The tests show such a read lands under a Controller entity whose ID joins the third
            // and fourth arguments ("5.12"), with command "7"/Temperature nested inside.
            Console.WriteLine(api.CreateRequest(new clsRequestData(eRequestType.RequestTypeRead, "GET", "5", "12", "7", "Temperature", "0", "0", "0", null)));

            Console.WriteLine("Command-action request:");
            // The tests show COMMAND_ACTION is addressed to a Gateway entity with ID "1" instead
            // of the controller, except for the command name VirtualTableRooms.
            Console.WriteLine(api.CreateRequest(new clsRequestData(eRequestType.RequestTypeRead, "COMMAND_ACTION", "5", "12", "2", "ResetRoom", "0", "0", "0", null)));

            Console.WriteLine("Write request:");
            // A write request places this element under the controller; the read and command
            // requests pass null here.
            XElement dataToWrite = new XElement("Entity", new XAttribute("ID", "3"), new XAttribute("name", "SetPoint"),
                new XElement("Properties", new XElement("Property", new XAttribute("name", "Value"), new XAttribute("value", "22"))));
            // The tests show a write request's query type comes out as SET even when GET is
            // passed.
            Console.WriteLine(api.CreateRequest(new clsRequestData(eRequestType.RequestTypeWrite, "SET", "5", "12", "3", "SetPoint", "0", "0", "0", dataToWrite)));

            string responseXml =
                "<XMLResponse ID=\"1\" ClientID=\"backend\" Result=\"OK\">" +
                "<Entity ID=\"5.12\" name=\"Controller\">" +
                "<Properties><Property name=\"Temperature\" value=\"21.5\" Type=\"float\" /></Properties>" +
                "<Entities><Entity ID=\"7\" name=\"Temperature\" /></Entities>" +
                "</Entity></XMLResponse>";
            // The cast is needed because Deserialize returns object; attributes such as ID and
            // ClientID map onto the XMLResponse properties.
            XMLResponse response = (XMLResponse)new XmlSerializer(typeof(XMLResponse)).Deserialize(new StringReader(responseXml));
            Console.WriteLine("Response {0} for client {1}: {2}", response.Id, response.ClientID, response.Result);
            Console.WriteLine("  Entity {0} ({1})", response.Entity.Id, response.Entity.Name);
            foreach (Property property in response.Entity.Properties)
            {
                Console.WriteLine("    Property {0} = {1} ({2})", property.Name, property.Value, property.Type);
            }
            foreach (Entity entity in response.Entity.Entities)
            {
                Console.WriteLine("    Entity {0} ({1})", entity.Id, entity.Name);
            }
        }
    }
}

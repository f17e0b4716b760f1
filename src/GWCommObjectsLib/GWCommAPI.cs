/*
 * Builds XML request documents from a clsRequestData and returns them as XElement. CreateRequest
 * sends write requests to CreateWriteRequest and every other kind to CreateReadRequest. Each
 * builder fills an XMLRequest with one Query around a controller Entity and serializes it through
 * ToXElement. Failures are not thrown: they are caught and serialized as an APIError element, so a
 * caller tells an error from a request by the returned element.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Linq;
using System;

namespace GatewayCommObjects
{

    /// <summary>
    /// Class that can be used to communicate with the Gateway Communication library API.
    /// </summary>
    public class GWCommAPI
    {
        /// <summary>
        /// Error record returned as XML when a request cannot be built; only the five-argument
        /// constructor sets ERROR to "ERROR", and the empty constructor exists for XmlSerializer.
        /// </summary>
        public class APIError
        {
            public APIError() { }
            public APIError(string ClassName, string MethodName, string ErrDescription, string FreeText, string ErrDateTime)
            {
                ERROR = "ERROR";
                sClassName = ClassName;
                sMethodName = MethodName;
                sErrDescription = ErrDescription;
                sFreeText = FreeText;
                sErrDateTime = ErrDateTime;
            }
            public string ERROR { get; set; }
            public string sFreeText { get; set; }
            public string sClassName { get; set; }
            public string sMethodName { get; set; }
            public string sErrDescription { get; set; }
            public string sErrDateTime { get; set; }
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public GWCommAPI()
        {

        }

        /// <summary>
        /// Creates XML request
        /// </summary>
        /// <param name="RequestData"></param>
        /// <returns></returns>
        public XElement CreateRequest(clsRequestData RequestData)
        {
            if (RequestData == null)
            {
                // "Invalid Request" goes into the free-text slot, not the description, and the
                // method name is "CreateRequest".
                return SetError("GWCommAPI", "CreateRequest", "", "Invalid Request", DateTime.Now.ToString());
            }
            else
            {
                // Only RequestTypeWrite takes the write path; Ping, Read and None all build a read
                // request.
                if (RequestData.RequestType == eRequestType.RequestTypeWrite)
                {
                    return CreateWriteRequest(RequestData);
                }
                else
                {
                    return CreateReadRequest(RequestData);
                }
            }

        }

        // Create XML Read Request
        private XElement CreateReadRequest(clsRequestData RequestData)
        {
            XElement CreatedXML = null;
            try
            {
                try
                {
                    string sConnectionId = RequestData.ControllerID;
                    // Connection id joins controller and room with a dot, e.g. ControllerID "5"
                    // and RoomNumber "12" give "5.12", while an empty room gives just "5".
                    if (RequestData.RoomNumber != string.Empty) sConnectionId = sConnectionId + "." + RequestData.RoomNumber;
                    XMLRequest   xmlRequest = new XMLRequest();
                    Query   query = new Query();
                    Entity  entCommand = new Entity();
                    Entity  entConnection = new Entity();
                    
                    // ReadData
                    entConnection.AllProperties = "False";
                    entConnection.Id = sConnectionId;
                    entConnection.Name = "Controller";
                    entCommand.Name = RequestData.CommandName;
                    entCommand.Id = RequestData.CommandID;
                    // For command actions, VirtualTableRooms stays on the controller; any other
                    // command is sent to the Gateway entity with id "1", dropping the controller
                    // and room id.
                    if (RequestData.QueryType == "COMMAND_ACTION")
                    {
                        if (RequestData.CommandName == "VirtualTableRooms")
                        {
                            entConnection.Name = "Controller";
                        }
                        else
                        {
                            entConnection.Name = "Gateway";
                            entConnection.Id = "1";
                        }
                    }
                    // The command entity is nested inside the connection entity, which goes into
                    // the Query's collection; Query's constructor creates that collection, so it
                    // is never null here.
                    entConnection.AddEntity(entCommand);
                    query.Entities.Add(entConnection);

                    // convert string to real enum from querytype
                    query.Type = (QueryType)Enum.Parse(typeof(QueryType), RequestData.QueryType);
                    // Reached only if the Enum.Parse above succeeds; that parse is case-sensitive
                    // and accepts member names or numbers, so an empty QueryType throws and yields
                    // an error element instead.
                    xmlRequest.AddQuery(query);
                    CreatedXML = ToXElement(xmlRequest);
                }
                catch (Exception ex)
                {
                    // Errors record the full exception text as the description and leave the
                    // method name empty.
                    CreatedXML = SetError("GWCommAPI", "", ex.ToString(), "", DateTime.Now.ToString());
                }
            }
            catch (Exception exOuter)
            {
                CreatedXML = SetError("GWCommAPI", "", exOuter.ToString(), "", DateTime.Now.ToString());
            }
            return CreatedXML;
        }

        // Create XML Write Request
        private XElement CreateWriteRequest(clsRequestData RequestData)
        {
            XElement CreatedXML = null;
            try
            {
                string sConnectionId = RequestData.ControllerID;
                if (RequestData.RoomNumber != string.Empty) sConnectionId = sConnectionId + "." + RequestData.RoomNumber;
                XMLRequest   xmlRequest = new XMLRequest();
                Query   query = new Query();
                Entity  entConnection = new Entity();

                // Write requests hold only the connection entity, and the type is always SET,
                // whatever RequestData.QueryType says.
                entConnection.AllProperties = "False";
                entConnection.Id = sConnectionId;
                entConnection.Name = "Controller";
                // Add Connection to Query
                query.Entities.Add(entConnection);
                query.Type = QueryType.SET;
                xmlRequest.AddQuery(query);
                CreatedXML = ToXElement(xmlRequest);
                // Single needs exactly one Entity element in the serialized request, which holds
                // because only the connection was added; the payload to write becomes its child,
                // and a null payload is ignored by XElement.Add.
                XElement QueryEntity = CreatedXML.Descendants("Entity").Single();
                QueryEntity.Add(RequestData.RequestDataToWrite);
            }
            catch (Exception ex)
            {
                CreatedXML = SetError("GWCommAPI", "", ex.ToString(), "", DateTime.Now.ToString());
            }
            return CreatedXML;
        }

        /// <summary>
        /// Serializes any object to XML in memory and parses it back, which drops the XML
        /// declaration; the ASCII encoding turns any non-ASCII character into '?'.
        /// </summary>
        private XElement ToXElement(object obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (TextWriter streamWriter = new StreamWriter(memoryStream, Encoding.ASCII))
                {
                    var xmlSerializer = new XmlSerializer(obj.GetType());
                    xmlSerializer.Serialize(streamWriter, obj);
                    return XElement.Parse(Encoding.ASCII.GetString(memoryStream.ToArray()));
                }
            }
        }

        /// <summary>
        /// Turns an error into XML, so that errors and requests share the XElement return type.
        /// </summary>
        private XElement SetError(string ClassName, string MethodName, string ErrDescription, string FreeText, string ErrDateTime)
        {
            APIError error = new APIError(ClassName, MethodName, ErrDescription, FreeText, ErrDateTime);
            return ToXElement(error);
        }
    }
}

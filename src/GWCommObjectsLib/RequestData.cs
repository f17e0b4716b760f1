/*
 * Holds the parameters that GWCommAPI.CreateRequest turns into XML. RequestType picks the read or
 * write builder. ControllerID, RoomNumber, CommandID, CommandName and QueryType fill the entity
 * ids, names and query type. RequestDataToWrite is appended only on the write path.
 */
using System.Xml.Linq;

namespace GatewayCommObjects
{
    public class clsRequestData
    {
        /// <summary>
        /// Every string starts empty; the empty QueryType fails the Enum.Parse in the read path, so
        /// a read built without setting it returns an error element.
        /// </summary>
        public clsRequestData()
        {
            this.QueryType = "";
            ControllerID = "";
            RoomNumber = "";
            CommandID = "";
            CommandName = string.Empty;
            CommandSize = "";
            CommandVersion = "";
            Offset = "";
            RequestType = eRequestType.RequestTypeNone;
            RequestDataToWrite = null;
        }
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="inRequestType"></param>
        /// <param name="inQueryType"></param>
        /// <param name="inControllerID"></param>
        /// <param name="inRoomNumber"></param>
        /// <param name="inRequestCmdNumber"></param>
        /// <param name="inRequestCmdName"></param>
        /// <param name="inRequestCmdSize"></param>
        /// <param name="inRequestCmdOffset"></param>
        /// <param name="inRequestCmdVersion"></param>
        /// <param name="inRequestDataToWrite"></param>
        public clsRequestData(eRequestType inRequestType, string inQueryType, string inControllerID, string inRoomNumber, string inRequestCmdNumber, string inRequestCmdName, string inRequestCmdSize, string inRequestCmdOffset, string inRequestCmdVersion, XElement inRequestDataToWrite)
        {
            this.QueryType = inQueryType;
            // A value of "0" becomes empty for the controller, room, size, version and offset, but
            // not for the command number; e.g. inRoomNumber "0" leaves the connection id as the
            // bare controller id. A null argument for any of these five throws a
            // NullReferenceException from ToString.
            ControllerID = inControllerID == "0" ? "" : inControllerID.ToString();
            RoomNumber = inRoomNumber == "0" ? "" : inRoomNumber.ToString();
            CommandID = inRequestCmdNumber;
            CommandName = inRequestCmdName;
            CommandSize = inRequestCmdSize == "0" ? "" : inRequestCmdSize.ToString();
            CommandVersion = inRequestCmdVersion == "0" ? "" : inRequestCmdVersion.ToString();
            Offset = inRequestCmdOffset == "0" ? "" : inRequestCmdOffset.ToString();
            RequestType = inRequestType;
            RequestDataToWrite = inRequestDataToWrite;
        }

        public string ControllerID { get; set; }
        public string RoomNumber { get; set; }
        public string CommandID { get; set; }
        public string CommandName { get; set; }
        public string CommandSize { get; set; }
        public string CommandVersion { get; set; }
        public string Offset { get; set; }
        public string QueryType { get; set; }
        public XElement RequestDataToWrite { get; set; }
        public eRequestType RequestType { get; set; }

    }
}

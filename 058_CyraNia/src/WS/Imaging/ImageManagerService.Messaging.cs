/*
 * Supplies the messaging plumbing of the partial ImageManagerService: license checks, the
 * folder-listing operation, error replies, and one-way delivery of MessageData to client callback
 * channels. Replies are built as SOAP 1.2 messages with a Tracking-Identifier header. They are
 * sent with BeginReceive while the lock on activeClients is held; CloseClient takes the same lock,
 * so a send and a client removal never overlap. OnMessageReceived finishes each send with
 * EndReceive. A failed send to a registered client closes and removes that client, and errors are
 * written by WriteLog only when a log path is configured. The host factory and an XmlSerializer
 * adapter for message bodies also live here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Threading;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Runtime.Serialization;
using System.ServiceModel.Activation;
using System.Web;
using System.Drawing.Drawing2D;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using CyraNia.Environment;
using MessageData = CyraNia.Imaging.Contracts.MessageData;

namespace CyraNia.WS.Imaging
{
    public partial class ImageManagerService : IImageManagerService
    {
        #region ValidateLicense Implementation 1 for All ImageManagerService Class

        /// <summary>
        /// Compares the caller's ClientSecurity with the stored clientSecurity and returns whether
        /// the call may proceed. failureCount grants one pass: while it is 0, a missing main
        /// license or a failed comparison still returns true and sets it to 1. After that, the same
        /// cases return false, and a failed comparison also sends a case B error to the client. Any
        /// exception, such as a null security or a license string shorter than ten characters
        /// reaching Substring, is logged and yields false.
        /// </summary>
        private bool ValidateLicense(IImageManagerClient client, ClientSecurity security)
        {
            try
            {
                if (clientSecurity == null)
                {
                    // only executes one time
                    if (failureCount == 0)
                    {
                        // increment...
                        failureCount++;

                        // log security values
                        WriteLog("ValidateSecurity", "Main License validation");

                        // return TRUE
                        return (true);
                    }
                    else
                    {
                        // log security values
                        WriteLog("ValidateSecurity", "No main license available");

                        // return FALSE
                        return (false);
                    }
                }

                // trace
                string traces = "Client License: " + security.ReadedLicense.Substring(0,10) + " > MainLicense: " + clientSecurity.ReadedLicense.Substring(0,10);

                // log security values
                WriteLog("ValidateSecurity", traces);

                // validate
                LicenseResult result = ApplicationSecurity.ObjectEquals(security, clientSecurity);

                if (!result.Status)
                {
                    // Both branches share failureCount, so a pass used up by a missing main
                    // license leaves none for a failed comparison, and the reverse.
                    if (failureCount == 0)
                    {
                        // increment...
                        failureCount++;

                        // log errors
                        WriteLog("ValidateSecurity", "License > Error: " + result.ErrorDescription + " (case: A)");

                        // return TRUE (the first one)
                        return (true);
                    }
                    else
                    {
                        // raise errors
                        ReportErrorToClient(client, "ValidateSecurity", "Security error! (case: B)", CyraNia.Imaging.Contracts.MessageData.ProductType.All);

                        // trace
                        WriteLog("ValidateSecurity", "Security error! (case: B)");
                    }
                }
                else
                {
                    // log info
                    WriteLog("ValidateSecurity", "License validation > OK");
                }

                // possition...
                return (result.Status);
            }
            catch (Exception ex)
            {
                // ignore
                WriteLog("ValidateSecurity", ex.Message);       // trace

                // result
                return (false);
            }
        }

        #endregion


        #region ListFolderFiles implementation

        /// <summary>
        /// A runtime FolderFilesPath takes priority over the configured defaultFolderPath; with
        /// neither set, an error with ProductType.All is sent back. A successful reply carries
        /// InformationType.ServerFolderFiles with ErrorStatus true. Any exception while listing,
        /// including one from ResolveInsideFolder, is reported with ProductType.SLImgEdit.
        /// </summary>
        public void ListFolderFiles(Message message)
        {
            MessageData result = message.GetBody<MessageData>();
            string folder = null;

            // validate when parameter is passed at runtime...
            if (result.FolderFilesPath != null)
            {
                folder = result.FolderFilesPath;
            }
            // validate when parameter is passed via configuration...
            else if (!string.IsNullOrEmpty(this.defaultFolderPath))
            {
                folder = this.defaultFolderPath;
            }

            // when subfolder has been fixed via configuration file
            if (folder != null)
            {
                try
                {
                    // a folder passed at runtime is taken relative to the configured folder (else to the application path)
                    if (result.FolderFilesPath != null)
                    {
                        // Only runtime paths are resolved; the configured folder is used as given.
                        // With defaultFolderPath "C:\img", a request for "scans" becomes
                        // "C:\img\scans", while "..\x" or a rooted path elsewhere throws.
                        folder = ResolveInsideFolder(string.IsNullOrEmpty(this.defaultFolderPath) ? this.ApplicationPath : this.defaultFolderPath, folder);
                    }

                    // SupportedImageTypesFilter holds semicolon-separated search patterns, and
                    // each pattern is searched on its own, so a file matched by two patterns is
                    // listed twice.
                    string[] filters = ApplicationUtils.SupportedImageTypesFilter.Split(';');

                    FileInfo fileInfo = null;
                    ICFolderFile folderFile = null;
                    List<ICFolderFile> files = new List<ICFolderFile>();

                    // step 1: get latest files
                    foreach (string filter in filters)
                    {
                        // GetFiles searches only the top level of the folder and throws if the
                        // folder does not exist, which lands in the catch below.
                        foreach (string path in Directory.GetFiles(folder, filter))
                        {
                            fileInfo = new FileInfo(path);

                            folderFile = new ICFolderFile();

                            folderFile.Extension = fileInfo.Extension;
                            folderFile.FullName = fileInfo.FullName;
                            // Removes every occurrence of the extension text from the name, e.g.
                            // "scan.png" gives "scan".
                            folderFile.Name = fileInfo.Name.Replace(fileInfo.Extension, string.Empty);

                            files.Add(folderFile);
                        }
                    }

                    // step N...
                    result.ResponseInformationType = MessageData.InformationType.ServerFolderFiles;
                    result.FolderFiles = files;

                    // set as OK
                    result.ErrorStatus = true;

                    // reply
                    SendMessageToClient(result.SecurityValues.CallingIdentifier, result, "Reply");
                }
                catch (Exception ex)
                {
                    this.ReportError(result.SecurityValues.CallingIdentifier, "ListFolderFiles", ex.Message, MessageData.ProductType.SLImgEdit);
                }
            }
            else
            {
                this.ReportError(result.SecurityValues.CallingIdentifier, "ListFolderFiles", "Subfolder has not been fixed via configuration", MessageData.ProductType.All);
            }
        }

        /// <summary>
        /// Resolves path against baseFolder and throws UnauthorizedAccessException unless the
        /// result is baseFolder itself or lies beneath it. Both sides get exactly one trailing
        /// separator before the case-insensitive prefix test. With base "C:\img" the root becomes
        /// "C:\img\": "C:\img\a" passes and "C:\img" passes, but "C:\img2" fails because "C:\img2\"
        /// does not start with "C:\img\".
        /// </summary>
        private static string ResolveInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Path.Combine returns path unchanged when it is rooted, and GetFullPath collapses
            // "..", so both absolute requests and climbs out of the root reach the check below in
            // their final form.
            string full = Path.GetFullPath(Path.Combine(root, path));

            if (!(full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("Folder is outside the configured folder");
            }

            return full;
        }

        #endregion


        #region ReportError Implementation 2 > All ImageManagerService Class

        /// <summary>
        /// Sends an ErrorInformation reply with ErrorStatus false to the client registered under
        /// callingIdentifier. Because it goes through SendMessageToClient, a failed delivery also
        /// closes that client; exceptions here are only logged.
        /// </summary>
        private void ReportError(string callingIdentifier, string methodName, string errorMessage, MessageData.ProductType productType)
        {
            try
            {
                // create message data
                MessageData data = new MessageData()
                {
                    // set as ERROR...
                    ResponseInformationType = MessageData.InformationType.ErrorInformation,
                    ErrorStatus = false,
                    ErrorMethodName = methodName,
                    ErrorMessage = errorMessage,
                    ResponseProductType = productType
                };

                // reply...
                SendMessageToClient(callingIdentifier, data, "Reply");
            }
            catch (Exception ex)
            {
                // trace
                WriteLog("CreateTimeOutMessage", ex.Message);
            }
        }


        /// <summary>
        /// Builds the same error reply as ReportError but delivers it straight to a callback
        /// channel that is not looked up in activeClients; a failed delivery is only logged and
        /// nothing is closed.
        /// </summary>
        private void ReportErrorToClient(IImageManagerClient client, string methodName, string errorMessage, MessageData.ProductType productType)
        {
            try
            {
                // create message data
                MessageData data = new MessageData()
                {
                    // set as ERROR...
                    ResponseInformationType = MessageData.InformationType.ErrorInformation,
                    ErrorStatus = false,
                    ErrorMethodName = methodName,
                    ErrorMessage = errorMessage,
                    ResponseProductType = productType
                };

                // reply...
                SendMessage(client, data, "Reply");
            }
            catch (Exception ex)
            {
                // trace
                WriteLog("CreateTimeOutMessage", ex.Message);
            }
        }


        /// <summary>
        /// Builds a SOAP 1.2 / WS-Addressing 1.0 message with action "ImageManagerService" and a
        /// body written by bodySerializer, puts wasAction in the Tracking-Identifier header, then
        /// starts a one-way BeginReceive on the client registered under callingIdentifier.
        /// </summary>
        private void SendMessageToClient(string callingIdentifier, MessageData data, string wasAction)
        {
            Message message = default(Message);
            MessageVersion soap = MessageVersion.Soap12WSAddressing10;

            try
            {
                // create a new message...
                message = Message.CreateMessage(soap, "ImageManagerService", data, this.bodySerializer);

                // add the tracking header...
                message.Headers.Add(MessageHeader.CreateHeader("Tracking-Identifier", string.Empty, wasAction));

                // define _lock object...
                object _lock = activeClients;
                // With this Monitor.Enter overload, the finally block exits the lock only if it
                // was actually acquired.
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(_lock, ref lockTaken);

                    // send message to client
                    ICServiceClient item = activeClients[callingIdentifier] as ICServiceClient;
                    // The send starts while the activeClients lock is held, so CloseClient cannot
                    // dispose this client between the lookup and the send; OnMessageReceived later
                    // ends the call using the channel passed as state.
                    item.LocalClient.BeginReceive(message, OnMessageReceived, item.LocalClient);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(_lock);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including finding no usable client under the identifier, drops that
                // client from activeClients with removeClient set to true.
                this.WriteLog("ReplyToClient", ex.Message);

                // aboart...
                this.CloseClient(callingIdentifier, true);
            }
        }


        /// <summary>
        /// Works like SendMessageToClient but for a callback channel held directly; it still takes
        /// the activeClients lock, so its sends are serialized with the other sends and with
        /// CloseClient.
        /// </summary>
        private void SendMessage(IImageManagerClient client, MessageData data, string wasAction)
        {
            Message message = default(Message);
            MessageVersion soap = MessageVersion.Soap12WSAddressing10;

            try
            {
                // create a new message...
                message = Message.CreateMessage(soap, "ImageManagerService", data, this.bodySerializer);

                // add the tracking header...
                message.Headers.Add(MessageHeader.CreateHeader("Tracking-Identifier", string.Empty, wasAction));

                // define _lock object...
                object _lock = activeClients;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(_lock, ref lockTaken);

                    // send message to client
                    client.BeginReceive(message, OnMessageReceived, client);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(_lock);
                    }
                }
            }
            catch (Exception ex)
            {
                this.WriteLog("ReplyToClient", ex.Message);
            }
        }


        /// <summary>
        /// Completion callback for every BeginReceive in this file: the channel arrives as
        /// AsyncState, and EndReceive finishes the one-way send. Errors such as a faulted channel
        /// are only logged.
        /// </summary>
        private void OnMessageReceived(IAsyncResult asyncResult)
        {
            // cast...
            IImageManagerClient client = asyncResult.AsyncState as IImageManagerClient;

            try
            {
                client.EndReceive(asyncResult);
            }
            catch (Exception ex)
            {
                this.WriteLog("ReceiveCallback", ex.Message);
            }
        }


        /// <summary>
        /// Under the activeClients lock, detaches the OnClientTimeout handler, disposes the client
        /// with removeClient and removes its entry. An unknown identifier does nothing, so repeated
        /// calls for the same client have no further effect.
        /// </summary>
        private void CloseClient(string callingIdentifier, bool removeClient)
        {
            // define _lock object...
            object _lock = activeClients;
            bool lockTaken = false;
            ICServiceClient client = null;

            try
            {
                // synchronize
                try
                {
                    Monitor.Enter(_lock, ref lockTaken);

                    if (activeClients.ContainsKey(callingIdentifier))
                    {
                        client = activeClients[callingIdentifier] as ICServiceClient;

                        // unregister event...
                        client.Timeout -= new ICServiceClient.TimeoutDelegate(OnClientTimeout);

                        // free client components
                        if (client != null)
                        {
                            // interface...
                            client.Dispose(removeClient);

                            // set as null...
                            client = null;
                        }

                        // remove...
                        activeClients.Remove(callingIdentifier);

                        // trace...
                        this.WriteLog("ExitClosure", "Client " + callingIdentifier + " has been removed...");
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(_lock);
                    }
                }
            }
            catch (Exception ex)
            {
                // trace...
                this.WriteLog("ExitClosure", ex.Message);
            }
        }


        /// <summary>
        /// trace
        /// </summary>
        private void WriteLog(string processId, string trace)
        {
            // Appends a timestamped block to errorFilePath + "LogFile.log" only when errorFilePath
            // is set. The name is joined by plain concatenation, so errorFilePath needs a trailing
            // separator, e.g. "C:\logs\" gives "C:\logs\LogFile.log". Write failures are
            // swallowed, so logging never throws to its caller.
            string text = null;
            DateTime timeNow = DateTime.Now;

            // log?
            #region USE_THIS_BLOCK_WHEN_TESTING

            if (!String.IsNullOrEmpty(this.errorFilePath))
            {
                // trace
                text = "[" + timeNow.ToString() + "]--------\r\n"
                    + "Method: " + processId + "\r\n"
                    + "Trace:" + trace + "\r\n"
                    + "\r\n";

                try
                {
                    File.AppendAllText(this.errorFilePath + "LogFile.log", text, Encoding.Default);
                }
                catch
                {
                }
            }
            #endregion

            // return
            return;
        }

        #endregion
    }


    #region PollingDuplexServiceHostFactory Class

    /// <summary>
    /// Custom service host factory for polling duplex
    /// </summary>
    public class PollingDuplexServiceHostFactory : ServiceHostFactory
    {
        /// <summary>
        /// Create the service host
        /// </summary>
        /// <param name="constructorString">Constructor string</param>
        /// <param name="baseAddresses">The base addresses</param>
        /// <returns>The service host</returns>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            // constructorString is not used; the host is built from the base addresses alone.
            return (new ImageManagerServiceHost(baseAddresses));
        }
    }

    #endregion


    #region XmlSerializerWrapper Class

    // Helper to use XmlSerializer with WCF
    public sealed class XmlSerializerWrapper : XmlObjectSerializer
    {
        /// <summary>
        /// Holds the serializer for mType and mNamespace; ReadObject replaces it when an incoming
        /// body uses a different namespace.
        /// </summary>
        private XmlSerializer mXmlSerializer;
        private string mNamespace;
        private Type mType;

        public XmlSerializerWrapper(Type type)
            : this(type, null, null)
        {
        }

        /// <summary>
        /// Uses the namespace-aware XmlSerializer only when ns is non-empty; otherwise it records
        /// an empty namespace so that ReadObject's comparison starts from a known value.
        /// </summary>
        public XmlSerializerWrapper(Type type, string name, string ns)
        {
            this.mType = type;
            if (!string.IsNullOrEmpty(ns))
            {
                this.mNamespace = ns;
                this.mXmlSerializer = new XmlSerializer(type, ns);
            }
            else
            {
                this.mNamespace = string.Empty;
                this.mXmlSerializer = new XmlSerializer(type);
            }
        }

        /// <summary>
        /// Only WriteObject and ReadObject(reader) are implemented; the other XmlObjectSerializer
        /// members throw NotSupportedException, so this wrapper works only where WCF calls those
        /// two.
        /// </summary>
        public override bool IsStartObject(XmlDictionaryReader reader)
        {
            throw new NotSupportedException();
        }

        public override object ReadObject(XmlDictionaryReader reader, bool verifyObjectName)
        {
            throw new NotSupportedException();
        }

        public override void WriteEndObject(XmlDictionaryWriter writer)
        {
            throw new NotSupportedException();
        }

        public override void WriteObjectContent(XmlDictionaryWriter writer, object graph)
        {
            throw new NotSupportedException();
        }

        public override void WriteStartObject(XmlDictionaryWriter writer, object graph)
        {
            throw new NotSupportedException();
        }

        public override void WriteObject(XmlDictionaryWriter writer, object graph)
        {
            this.mXmlSerializer.Serialize(writer, graph);
        }

        public override object ReadObject(XmlDictionaryReader reader)
        {
            // MoveToContent moves to the body element so its namespace can be read. If that
            // namespace differs from mNamespace, for example a serializer built for "" meeting a
            // body in "CyraNia", a new XmlSerializer for the new namespace replaces the field and
            // is reused for later bodies in that namespace.
            reader.MoveToContent();
            string ns = (string.IsNullOrEmpty(reader.NamespaceURI) ? string.Empty : reader.NamespaceURI);
            if (string.Compare(this.mNamespace, ns) != 0)
            {
                this.mXmlSerializer = new XmlSerializer(this.mType, ns);
                this.mNamespace = ns;
            }
            return this.mXmlSerializer.Deserialize(reader);
        }
    }

    #endregion
}

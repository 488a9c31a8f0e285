/*
 * Wraps a WebDAV server behind asynchronous PROPFIND, PUT, DELETE, COPY and MOVE calls. Each call
 * reports back through an event instead of a return value. Every public operation builds an
 * absolute URL from the host prefix and a relative path, then hands the method, headers and an
 * optional body to HTTPRequest. Requests with a body go through ReadCallback, which writes the
 * body before waiting for the response; the others wait straight away. Each Finish method gets the
 * request back through AsyncState, has ResponseHandler read the status and body, and raises its
 * event. A null result there stands for a failure while sending the body.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using WebdavSample.WebdavManager;

namespace Webdav
{
    /// <summary>
    /// Holds the host and credentials for its whole life, while each call creates its own
    /// HttpWebRequest. Several operations can therefore be in flight at once, but their completions
    /// share these events and carry nothing that says which call raised them.
    /// </summary>
    public class WebDAVClient
    {
        /// <summary>
        /// Its length is also what FinishPropfind cuts off the front of each href to form
        /// RelativePath.
        /// </summary>
        private string _host;
        /// <summary>
        /// Used for a NetworkCredential on every request when both are non-null, and passed on to
        /// OpenInWSHandler by OpenDrawing.
        /// </summary>
        private string _username;
        private string _password;
        
        /// <summary>
        /// Raised with the folder's own href, a success flag, the status code, the body text and
        /// the parsed child items. If the body could not be sent, the href and body are empty and
        /// the list is null.
        /// </summary>
        public event PropfindCompleteDel PropfindComplete;
        /// <summary>
        /// The other four events share one shape: a success flag, the HTTP status code (0 when no
        /// response arrived) and the response body text.
        /// </summary>
        public event UploadCompleteDel UploadComplete;
        public event DeleteCompleteDel DeleteComplete;
        public event CopyCompleteDel CopyComplete;
        public event MoveCompleteDel MoveComplete;

        public WebDAVClient(string host, string username, string password)
        {
            _host = host;
            _username = username;
            _password = password;
        }

        // depth = 0 -> get only give folder attributes
        // depth = 1 -> get all children attributes
        public void Propfind(string path)
        {
            Propfind(path, 1);
        }

        public void Propfind(string remoteFilePath, int depth)
        {
            // The address always ends in '/', so the folder is requested in collection form and
            // the self-match in FinishPropfind compares against a slash-terminated URL.
            Uri destUri = getServerUrl(remoteFilePath, true);
            StringBuilder sb = new StringBuilder();
            // The body asks for all properties; HTTPRequest sends it as UTF-8 bytes with
            // Content-Type text/xml.
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            sb.Append("<D:propfind xmlns:D=\"DAV:\">");
            sb.Append("  <D:allprop/>");
            sb.Append("</D:propfind>");
            IDictionary<string, string> headers = new Dictionary<string, string>();
            // Any int is passed through as header text without checking, so values other than 0
            // and 1 reach the server unchanged.
            headers.Add("Depth", depth.ToString());

            AsyncCallback callback = new AsyncCallback(FinishPropfind);
            HTTPRequest(destUri,
                        "PROPFIND",
                        headers,
                        Encoding.UTF8.GetBytes(sb.ToString()),
                        null,
                        callback);
        }
        
        private void FinishPropfind(IAsyncResult result)
        {
            // A null result comes only from ReadCallback when writing the body failed. The event
            // then reports failure with status 0, an empty href and body, and a null list.
            if (result == null)
            {
                if (PropfindComplete != null)
                {
                    PropfindComplete("",
                                     false,
                                     0,
                                     "",
                                     null);
                }
                return;
            }
            
            string currentFolderHref = "";
            int statusCode = 0;
            List<WebdavItemInfo> files = new List<WebdavItemInfo>();
            Stream responseStream;
            string responseStr;
            // HTTPRequest and ReadCallback both pass the HttpWebRequest itself as the async state,
            // and this cast relies on that.
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;

            // Success means a 2xx status, and the usual PROPFIND reply of 207 falls in that range.
            // On failure nothing is parsed, files stays empty, and the status and body are still
            // reported.
            bool successful = ResponseHandler.GetStatusCodeFromRequest(request, result, out statusCode, out responseStream, out responseStr);
            if (successful)
            {
                // responseStr may already have been reformatted by ResponseHandler. A 2xx body
                // that is not XML makes LoadXml throw out of this callback.
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities named in the reply are not fetched.
                doc.XmlResolver = null;
                doc.LoadXml(responseStr);

                XmlNamespaceManager xmlNsManager = new XmlNamespaceManager(doc.NameTable);
                xmlNsManager.AddNamespace("d", "DAV:");
                // WSNS maps the namespace URI "WS", which the thumbnail-link property below is
                // read from.
                xmlNsManager.AddNamespace("WSNS", "WS");
                
                // Hrefs are URL-decoded and compared with the URL-decoded request address. An href
                // matches only when it is the same absolute URL in decoded form.
                string destURI = HttpUtility.UrlDecode(request.Address.AbsoluteUri);
                // Each child of the root element is taken as one response entry for one resource.
                foreach (XmlNode childNode in doc.DocumentElement.ChildNodes)
                {
                    string childItemHref = getProperty(childNode, xmlNsManager, "d:href");
                    string decodedHref = HttpUtility.UrlDecode(childItemHref);
                    if (decodedHref == destURI ||
                       decodedHref == destURI + "/" ||
                       decodedHref + "/" == destURI)
                    {
                        currentFolderHref = childItemHref;
                        continue;
                    }

                    // Entries without a propstat or a prop are skipped. Only the first propstat is
                    // read, so properties listed under a later propstat are ignored.
                    XmlNode propstatsNode = childNode.SelectSingleNode("d:propstat", xmlNsManager);
                    if (propstatsNode == null)
                    {
                        continue;
                    }
                    
                    XmlNode propsNode = propstatsNode.SelectSingleNode("d:prop", xmlNsManager);
                    if (null == propsNode)
                    {
                        continue;
                    }
                    
                    WebdavItemInfo itemInfo = new WebdavItemInfo();
                    itemInfo.Href = childItemHref;
                    // getProperty returns an empty string for a missing property, so Name and
                    // ThumbnailUrl are never null here.
                    itemInfo.Name = getProperty(propsNode, xmlNsManager, "d:displayname");
                    itemInfo.ThumbnailUrl = getProperty(propsNode, xmlNsManager, "WSNS:WS_PROPERTY_LINK_TO_THUMBNAIL");
                    itemInfo.IsFolder = isFolderEntry(propsNode, xmlNsManager);
                    itemInfo.RelativePath = childItemHref.Substring(_host.Length);
                    // The stored XML's texts are URL-decoded once it is parsed, so that escaped names
                    // read plainly, and XElement.ToString re-indents it.
                    XElement childElement = XElement.Parse(childNode.OuterXml);
                    foreach (XText text in childElement.DescendantNodes().OfType<XText>())
                        text.Value = Uri.UnescapeDataString(text.Value);
                    itemInfo.XmlStr = childElement.ToString();
                    files.Add(itemInfo);
                }
            }

            // Raised for both outcomes; subscribers tell them apart by the success flag.
            if (PropfindComplete != null)
            {
                PropfindComplete(currentFolderHref,
                                 successful,
                                 statusCode,
                                 responseStr,
                                 files);
            }
        }

        /// <summary>
        /// Evaluates an XPath relative to the given node and returns the first match's inner
        /// markup, HTML-decoded so that escapes such as &amp;amp; become plain characters. A
        /// missing node gives an empty string rather than null, and child elements come back as
        /// markup text.
        /// </summary>
        private string getProperty(XmlNode propsNode, XmlNamespaceManager xmlNsManager, string paramName)
        {
            XmlNode node = propsNode.SelectSingleNode(paramName, xmlNsManager);
            if (null == node)
            {
                return "";
            }
            else
            {
                return  HttpUtility.HtmlDecode(node.InnerXml);                
            }
        }

        // check for d:resourcetype
        private bool isFolderEntry(XmlNode propsNode, XmlNamespaceManager xmlNsManager)
        {
            // An entry counts as a folder only when resourcetype holds a collection element; a
            // missing or empty resourcetype means a file.
            XmlNode resourceTypeNode = propsNode.SelectSingleNode("d:resourcetype", xmlNsManager);
            if (resourceTypeNode != null)
            {
                XmlNode collectionNode = resourceTypeNode.SelectSingleNode("d:collection", xmlNsManager);
                return collectionNode != null;
            }
            return false;
        }

        public void Upload(string localFilePath, string remoteFilePath)
        {
            // Reading Length throws if the local file does not exist, so a missing file fails
            // here, before any request is made and without UploadComplete.
            FileInfo fi = new FileInfo(localFilePath);
            long fileSize = fi.Length;
            
            // No trailing slash is added, because the target is a file URL.
            Uri destUri = getServerUrl(remoteFilePath, false);
            
            string method = "PUT";
            
            AsyncCallback callback = new AsyncCallback(FinishUpload);
            // ReadCallback streams the body from the file path instead of loading it here; no
            // extra headers are sent.
            HTTPRequest(destUri,
                        method,
                        null,
                        null,
                        localFilePath,
                        callback);
        }

        private void FinishUpload(IAsyncResult result)
        {
            // Null means the file body could not be written; it is reported as failure with status
            // 0 and an empty body.
            if (result == null)
            {
                if (UploadComplete != null)
                {
                    UploadComplete(false,
                                   0,
                                   "");
                }
                return;
            }

            int statusCode = 0;
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            Stream responseStream;
            string responseStr;

            bool successful = ResponseHandler.GetStatusCodeFromRequest(request, result, out statusCode, out responseStream, out responseStr);
            
            if (UploadComplete != null)
            {
                UploadComplete(successful,
                               statusCode,
                               responseStr);
            }
        }

        public void Delete(string remoteFilePath)
        {
            // The path is used exactly as given: the flag is true only when the path already ends
            // in '/', so nothing is appended either way.
            Uri destUri = getServerUrl(remoteFilePath, remoteFilePath.EndsWith("/"));
            
            AsyncCallback callback = new AsyncCallback(FinishDelete);
            HTTPRequest(destUri,
                        "DELETE",
                        null,
                        null,
                        null,
                        callback);
        }

        private void FinishDelete(IAsyncResult result)
        {
            if (result == null)
            {
                if (DeleteComplete != null)
                {
                    DeleteComplete(false,
                                   0,
                                   "");
                }
                return;
            }

            int statusCode = 0;
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            Stream responseStream;
            string responseStr;

            bool successful = ResponseHandler.GetStatusCodeFromRequest(request, result, out statusCode, out responseStream, out responseStr);
            
            if (DeleteComplete != null)
            {
                DeleteComplete(successful,
                               statusCode,
                               responseStr);
            }
        }

        public void Copy(string remoteSrcFilePath, string remoteDstFilePath, bool shouldOverwtie)
        {
            Uri src = getServerUrl(remoteSrcFilePath, false);
            // The destination copies the source's trailing-slash form, so a folder copy targets a
            // folder URL. Example: source docs/ and destination archive/docs give archive/docs/.
            // The source URL is never given an added slash.
            Uri dst = getServerUrl(remoteDstFilePath, remoteSrcFilePath.EndsWith("/"));

            IDictionary<string, string> headers = new Dictionary<string, string>();
            // Destination must be the absolute URL. Overwrite T lets an existing target be
            // replaced, and F does not.
            headers.Add("Destination", dst.AbsoluteUri);
            if (shouldOverwtie)
            {
                headers.Add("Overwrite", "T");
            }
            else
            {
                headers.Add("Overwrite", "F");
            }

            AsyncCallback callback = new AsyncCallback(FinishCopy);
            HTTPRequest(src,
                        "COPY",
                        headers,
                        null,
                        null,
                        callback);
        }
        
        private void FinishCopy(IAsyncResult result)
        {
            if (result == null)
            {
                if (CopyComplete != null)
                {
                    CopyComplete(false,
                                 0,
                                 "");
                }
                return;
            }

            int statusCode = 0;
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            Stream responseStream;
            string responseStr;

            bool successful = ResponseHandler.GetStatusCodeFromRequest(request, result, out statusCode, out responseStream, out responseStr);
            
            if (CopyComplete != null)
            {
                CopyComplete(successful,
                             statusCode,
                             responseStr);
            }
        }

        public void Move(string remoteSrcFilePath, string remoteDstFilePath, bool shouldOverwrite)
        {
            Uri src = getServerUrl(remoteSrcFilePath, false);
            // Same slash rule and headers as Copy; only the method and the completion event
            // differ.
            Uri dst = getServerUrl(remoteDstFilePath, remoteSrcFilePath.EndsWith("/"));

            IDictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Destination", dst.AbsoluteUri);
            if (shouldOverwrite)
            {
                headers.Add("Overwrite", "T");
            }
            else
            {
                headers.Add("Overwrite", "F");
            }
           
            AsyncCallback callback = new AsyncCallback(FinishMove);
            HTTPRequest(src,
                        "MOVE",
                        headers,
                        null,
                        null,
                        callback);
        }
        
        private void FinishMove(IAsyncResult result)
        {
            if (result == null)
            {
                if (MoveComplete != null)
                {
                    MoveComplete(false,
                                 0,
                                 "");
                }
                return;
            }

            int statusCode = 0;
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            Stream responseStream;
            string responseStr;

            bool successful = ResponseHandler.GetStatusCodeFromRequest(request, result, out statusCode, out responseStream, out responseStr);

            if (MoveComplete != null)
            {
                MoveComplete(successful,
                             statusCode,
                             responseStr);
            }
        }

        private Uri getServerUrl(string path, bool appendTrailingSlash)
        {
            if (appendTrailingSlash && !path.EndsWith("/"))
            {
                path = path + "/";
            }
            return new Uri(_host + path);
        }

        /// <summary>
        /// OpenInWSHandler authenticates and launches the result on its own; nothing is reported
        /// through this class's events.
        /// </summary>
        public void OpenDrawing(string path)
        {
            OpenInWSHandler handler = new OpenInWSHandler();
            handler.Open(_username, _password, path);
        }

        /// <summary>
        /// Carries the request and its body source from HTTPRequest to ReadCallback through
        /// AsyncState. HTTPRequest sets content or uploadFilePath, never both.
        /// </summary>
        public class RequestState
        {
            public WebRequest request = null;
            public byte[] content = null;
            public string uploadFilePath = null;
            public AsyncCallback userCallback = null;
            public object userState = null;
        }

        /// <summary>
        /// Builds and starts one request. With no body it waits for the response at once. With a
        /// byte body or a file path it first asks for the request stream, and ReadCallback writes
        /// the body and then waits. Either way the caller's callback receives the HttpWebRequest as
        /// AsyncState.
        /// </summary>
        private void HTTPRequest(Uri uri, string requestMethod, IDictionary<string, string> headers, byte[] content, string uploadFilePath, AsyncCallback callback)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = requestMethod;

            // Credentials are attached only when both the name and the password are non-null.
            if (_username != null && _password != null)
            {
                NetworkCredential myNetworkCredential = new NetworkCredential(_username, _password);
                request.Credentials = myNetworkCredential;
                request.PreAuthenticate = true;                  
            }

            if(headers != null){
                foreach (string headerName in headers.Keys)
                {
                    // Set replaces any existing value of that header.
                    request.Headers.Set(headerName, headers[headerName]);
                }
            }

            if(content != null || uploadFilePath != null)
            {
                RequestState requestState = new RequestState();
                requestState.request = request;
                requestState.userCallback = callback;

                // Byte content wins when both are given. ContentLength has to be set before the
                // stream is requested; for a file it is the file's size at this moment.
                if (content != null)
                {
                    request.ContentLength = content.Length;
                    requestState.content = content;
                    request.ContentType = "text/xml";
                }
                else
                {
                    request.ContentLength = new FileInfo(uploadFilePath).Length;
                    requestState.uploadFilePath = uploadFilePath;
                }

                IAsyncResult result = requestState.request.BeginGetRequestStream(new AsyncCallback(ReadCallback), requestState);
            }
            else
            {
                request.BeginGetResponse(callback, request);
            }
        }

        /// <summary>
        /// Runs once the request stream is ready: it writes the body, then waits for the response
        /// with the caller's callback. Any exception, whether from the connection, the file or the
        /// write, becomes a call with a null result, which FinishPropfind and FinishUpload report
        /// as failure with status 0.
        /// </summary>
        private void ReadCallback(IAsyncResult result)
        {
            RequestState requestState = (RequestState)result.AsyncState;
            WebRequest request = requestState.request;

            try
            {
                
                // The using block closes the request stream before BeginGetResponse, so the body
                // is complete when the response is awaited.
                using (Stream postStream = request.EndGetRequestStream(result))
                {
                    if (requestState.content != null)
                    {

                        postStream.Write(requestState.content, 0, requestState.content.Length);
                    }
                    else
                    {
                        using(FileStream fileStream = new FileStream(requestState.uploadFilePath, FileMode.Open, FileAccess.Read))
                        {
                            // The file is copied in 4096-byte chunks, so a large file is never
                            // held in memory whole. The loop ends at the first empty read, which
                            // is not written.
                            byte[] buffer = new Byte[4096];
                            int bytesRead = 0;
                            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                postStream.Write(buffer, 0, bytesRead);
                            }
                        }
                    }
                }
                
                request.BeginGetResponse(requestState.userCallback, request);
            }
            catch (Exception)
            {
                requestState.userCallback(null);
            }
        }
    }
}

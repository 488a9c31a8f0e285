/*
 * Opens a remote path in an external web service in two steps. It first sends a Basic
 * Authorization request to an authentication address. It then puts the response body, used as a
 * token, into a second address that is launched through the shell. Both addresses are read through
 * RegistryHelper when the handler is created, each with a fallback address passed alongside the
 * key. Open stores the path for the later callback, so one handler serves one open at a time.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Bw_Common;

namespace WebdavSample.WebdavManager
{
    class OpenInWSHandler
    {
        readonly string AUTHENTICATE_URL = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "WebDavAuth", "https://www.autocadws.com/main/auth");
        readonly string OPEN_IN_WS_URL = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "WebDavOpen", "https://www.autocadws.com/main/open");
        private string _relativePath;

        public OpenInWSHandler()
        {

        }

        public void Open(string userName, string password, string relativePath)
        {
            _relativePath = relativePath;

            Authanticate(userName, password);
        }

        private void Authanticate(string userName, string password)
        {
            // Builds the Basic scheme by hand from user:password as UTF-8, Base64-encoded; user a
            // and password b give YTpi.
            string credentials = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password)) + "\r\n";

            var callback = new System.AsyncCallback(AuthCallback);

            // Prepare the web page we will be asking for 
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(AUTHENTICATE_URL);
            
            request.Headers.Set("Authorization", credentials);

            // The request is its own async state, so AuthCallback can finish it through
            // ResponseHandler.
            request.BeginGetResponse(callback, request);
        }

        private void AuthCallback(IAsyncResult result)
        {
            if (result == null)
            {
                return;
            }

            int statusCode = 0;
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            Stream responseStream;
            string responseStr;

            // A 2xx reply goes on to open the path. Anything else, including no response at all,
            // shows a message box from this callback.
            bool successful = ResponseHandler.GetStatusCodeFromRequest(request, result, out statusCode, out responseStream, out responseStr);
            if (successful)
            {
                doOpen(responseStr);
            }
            else
            {
                MessageBox.Show("Authentication failed");
            }
        }

        private void doOpen(string token)
        {
            // Path and token are percent-escaped, so /docs/a b.txt is sent as %2Fdocs%2Fa%20b.txt.
            // The token is the whole response body, already reformatted if it parsed as XML.
            string url = OPEN_IN_WS_URL + "?path=" + Uri.EscapeDataString(_relativePath ?? "") + "&token=" + Uri.EscapeDataString(token ?? "");
            // Relies on shell execution to open the URL in whatever handler is registered for it.
            System.Diagnostics.Process.Start(url);
        }
    }
}

/*
 * Finishes an asynchronous HttpWebRequest and reduces the outcome to a success flag, an HTTP
 * status code and the body text. Every completion callback in the client code uses it. Error
 * statuses still yield their code and body, because the response is recovered from the
 * WebException.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Linq;

namespace WebdavSample.WebdavManager
{
    class ResponseHandler
    {
        public static bool GetStatusCodeFromRequest(HttpWebRequest request, IAsyncResult result, out int statusCode, out Stream responseStream, out string responseStr)
        {
            HttpWebResponse response = null;
            // These defaults are what callers see when no response object could be obtained.
            statusCode = 0;
            responseStream = null;
            responseStr = "";

            try
            {
                response = (HttpWebResponse)request.EndGetResponse(result);                
            }
            catch (WebException we)
            {
                // This exception will be raised if the server didn't return 200 - OK
                // Try to retrieve more information about the network error
                try
                {
                    // For an error status the exception carries the server's response. For
                    // failures such as a refused connection it is null, and the outputs keep their
                    // defaults.
                    response = (HttpWebResponse)we.Response;
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0} Exception caught.", e);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} Exception caught.", e);
            }
            
            if (response != null)
            {
                responseStream = response.GetResponseStream();
                statusCode = (int)response.StatusCode;
                // The stream handed back in responseStream has already been read to the end and
                // closed by the reader.
                responseStr = GetResponseContent(responseStream);
            }

            return RequestSuccessfull(statusCode);
        }
        
        private static string GetResponseContent(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                string responseStr =  reader.ReadToEnd();
                try
                {
                    // XML bodies are re-serialized with indentation. Anything that does not parse,
                    // including an empty body, is returned exactly as read.
                    string formattedStr = XElement.Parse(responseStr).ToString();
                    return formattedStr;
                }
                catch (Exception)
                {
                    return responseStr;
                }
               
            }
        }

        private static bool RequestSuccessfull(int statusCode)
        {
            // Counts only 2xx codes as success: 207 does, while 404 and the 0 used for no response
            // do not.
            return (statusCode >= 200 && statusCode < 300);
        }
    }
}

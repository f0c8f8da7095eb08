using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Net;

namespace FenvaLor
{
    class emitWEB
    {
        public static StringBuilder hent_fra_web(string my_url)
        {
            // Uses the server base from the setting FENVALOR_LOGSERVER, else the default; the path
            // is appended directly, so my_url must not start with a slash.
            return hent_fra_web(Environment.GetEnvironmentVariable("FENVALOR_LOGSERVER") ?? "http://203.0.113.10:1379/", my_url);
        }

        /// <summary>
        /// Fetches logserver + my_url and returns the body as text, or an empty builder on any
        /// failure.
        /// </summary>
        public static StringBuilder hent_fra_web(string logserver, string my_url)
        {
            Byte[] myBuffer = new Byte[8192];
            StringBuilder url_reply = new StringBuilder();

            try {
                // Closing the response stream also releases the response and its connection.
                using (Stream myStream = ((HttpWebRequest)WebRequest.Create(Uri.EscapeUriString(logserver + my_url))).GetResponse().GetResponseStream()) {
                    int bytesRead = 0;

                    do {
                        bytesRead = myStream.Read(myBuffer, 0, myBuffer.Length);
                        if (bytesRead != 0) {
                            // Decodes each chunk as ASCII, so non-ASCII bytes in the reply do not
                            // survive.
                            url_reply.Append(Encoding.ASCII.GetString(myBuffer, 0, bytesRead));
                        }
                    } while (bytesRead > 0);
                }

                return url_reply;
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
            }
            // Callers cannot tell a failed request from an empty reply.
            return new StringBuilder();
        }
	}
}

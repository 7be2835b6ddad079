// The stand-in of the WS_Argis web service: answers its SOAP calls on this machine with DataSets read from a data folder.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace ArgisService
{
    public static class Program
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        // Command line: <HttpListener prefix> <data folder> <user> <password>; serves until stopped.
        public static void Main(string[] args)
        {
            Start(args[0], args[1], args[2], args[3]);
            Thread.Sleep(Timeout.Infinite);
        }

        // Listens before it returns, then serves the requests one by one until the listener is closed.
        public static HttpListener Start(string prefix, string dataFolder, string user, string password)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            string authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Serve(context, dataFolder, authorization);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        // Answers with the DataSet of <data folder>/<operation>.xml, or with 401 without the user and password.
        static void Serve(HttpListenerContext context, string dataFolder, string authorization)
        {
            using (HttpListenerResponse response = context.Response)
            {
                // Read whole, one connection each: else Mono's client may find it shut when it resends after a 401.
                var request = new XmlDocument();
                request.Load(context.Request.InputStream);
                response.KeepAlive = false;
                if (context.Request.Headers["Authorization"] != authorization)
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"WS_Argis\"");
                    return;
                }
                XmlNode operation = request.DocumentElement["Body", SoapNs].FirstChild;
                Console.WriteLine("{0}({1})", operation.LocalName,
                    string.Join(", ", operation.ChildNodes.Cast<XmlNode>().Select(p => p.InnerText)));
                var result = new DataSet();
                string file = Path.Combine(dataFolder, operation.LocalName + ".xml");
                if (File.Exists(file))
                    result.ReadXml(file, XmlReadMode.ReadSchema);
                // Stored rows, as a service sends them: unchanged, not inserted.
                result.AcceptChanges();
                response.ContentType = "text/xml; charset=utf-8";
                using (XmlWriter writer = XmlWriter.Create(response.OutputStream))
                {
                    writer.WriteStartElement("soap", "Envelope", SoapNs);
                    writer.WriteStartElement("soap", "Body", SoapNs);
                    writer.WriteStartElement(operation.LocalName + "Response", operation.NamespaceURI);
                    writer.WriteStartElement(operation.LocalName + "Result", operation.NamespaceURI);
                    result.WriteXmlSchema(writer);
                    result.WriteXml(writer, XmlWriteMode.DiffGram);
                    writer.WriteEndDocument();
                }
            }
        }
    }
}

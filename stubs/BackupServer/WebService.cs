// Stand-in for the backup server (see BackupServer.csproj): the web service. An HttpListener on
// 127.0.0.1 takes the SOAP 1.1 calls of 019's OnlineBackupBean proxy (document/literal, bare) and maps
// each body element to the proxy method that sends it; the request is read and the answer written with
// the XmlSerializer mappings of that very method, so the XML is what the proxy writes and reads. The
// session travels in the <session> SOAP header. GET /versions/<version>/<file> serves the update files; any other
// GET (the pages of the log-on's URL list) is answered with a plain page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

namespace BackupServer
{
    public sealed class WebService : IDisposable
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string SessionNamespace = "http://session.ejb.ws.galrarix.dalnerix.com/";

        private sealed class Operation
        {
            public MethodInfo Proxy;
            public XmlSerializer Request;
            public XmlSerializer Response;
            public MethodInfo Handler;
            public bool SendsSession;
        }

        private readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();
        private readonly HttpListener listener = new HttpListener();
        private readonly WebServiceOperations handlers;
        private readonly RestApi restApi;
        private readonly Store store;
        private Thread thread;

        public WebService(Store store)
        {
            this.store = store;
            handlers = new WebServiceOperations(store);
            restApi = new RestApi(store);
            var importer = new XmlReflectionImporter();
            foreach (MethodInfo method in typeof(OnlineBackupBean).GetMethods())
            {
                if (method.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false).Length == 0)
                    continue;
                MethodInfo handler = typeof(WebServiceOperations).GetMethod(method.Name);
                if (handler == null)
                    continue; // only the operations that the client calls are answered
                ParameterInfo parameter = method.GetParameters()[0];
                var requestMember = new XmlReflectionMember { MemberName = parameter.Name, MemberType = parameter.ParameterType, XmlAttributes = new XmlAttributes(parameter) };
                var responseMember = new XmlReflectionMember { MemberName = method.Name + "Result", MemberType = method.ReturnType, XmlAttributes = new XmlAttributes(method.ReturnTypeCustomAttributes) };
                string name = requestMember.XmlAttributes.XmlElements.Count > 0 ? requestMember.XmlAttributes.XmlElements[0].ElementName : requestMember.XmlAttributes.XmlArray.ElementName;
                string ns = requestMember.XmlAttributes.XmlElements.Count > 0 ? requestMember.XmlAttributes.XmlElements[0].Namespace : requestMember.XmlAttributes.XmlArray.Namespace;
                XmlMembersMapping requestMapping = importer.ImportMembersMapping(name, ns, new[] { requestMember }, false);
                XmlMembersMapping responseMapping = importer.ImportMembersMapping(method.Name + "Response", ns, new[] { responseMember }, false);
                XmlSerializer[] serializers = XmlSerializer.FromMappings(new XmlMapping[] { requestMapping, responseMapping });
                bool sendsSession = method.GetCustomAttributes(typeof(SoapHeaderAttribute), false)
                    .Cast<SoapHeaderAttribute>().Any(h => h.Direction != SoapHeaderDirection.In);
                operations[ns + " " + name] = new Operation { Proxy = method, Request = serializers[0], Response = serializers[1], Handler = handler, SendsSession = sendsSession };
            }
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", store.Settings.WebServicePort));
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "BackupServer web service" };
            thread.Start();
            Log.Write("Web service on http://127.0.0.1:{0}/", store.Settings.WebServicePort);
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            try
            {
                if (restApi.Serve(context))
                    return;
                if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath.StartsWith("/versions/"))
                    ServeVersionFile(context);
                else if (context.Request.HttpMethod == "GET")
                    ServePage(context);
                else
                    ServeSoap(context);
            }
            catch (Exception ex)
            {
                Log.Write("Web service error: {0}", ex);
                try { context.Response.StatusCode = 500; context.Response.Close(); } catch (Exception) { }
            }
        }

        private void ServeVersionFile(HttpListenerContext context)
        {
            string root = store.Settings.Resolve(store.Settings.VersionsFolder);
            string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            string path = relative.StartsWith("/versions/") ? Path.GetFullPath(Path.Combine(root, relative.Substring("/versions/".Length))) : null;
            if (path == null || !path.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            byte[] bytes = File.ReadAllBytes(path);
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>A page of the site (main page, auto-login, FAQ, invitation, profile ...): a plain page naming the address.</summary>
        private static void ServePage(HttpListenerContext context)
        {
            WriteResponse(context, 200, Encoding.UTF8.GetBytes("<html><head><title>Backup server stand-in</title></head><body><p>Backup server stand-in: "
                                                               + System.Security.SecurityElement.Escape(context.Request.Url.PathAndQuery) + "</p></body></html>"),
                          "text/html; charset=utf-8");
        }

        private void ServeSoap(HttpListenerContext context)
        {
            var document = new XmlDocument();
            using (var input = context.Request.InputStream)
                document.Load(input);
            var nsm = new XmlNamespaceManager(document.NameTable);
            nsm.AddNamespace("soap", SoapNamespace);
            nsm.AddNamespace("s", SessionNamespace);
            XmlElement body = (XmlElement)document.SelectSingleNode("/soap:Envelope/soap:Body", nsm);
            XmlElement call = body == null ? null : body.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            XmlNode header = document.SelectSingleNode("/soap:Envelope/soap:Header/s:session", nsm);
            string sessionId = header == null ? null : header.InnerText;

            Operation operation;
            if (call == null || !operations.TryGetValue(call.NamespaceURI + " " + call.LocalName, out operation))
            {
                WriteFault(context, "Unknown operation " + (call == null ? "(none)" : call.LocalName));
                return;
            }

            object request;
            using (var reader = new XmlNodeReader(body))
            {
                reader.MoveToContent();
                reader.ReadStartElement();
                reader.MoveToContent();
                request = ((object[])operation.Request.Deserialize(reader))[0];
            }

            object response;
            string newSession = null;
            try
            {
                var thisCall = new WebServiceOperations.Call(sessionId);
                response = handlers.Invoke(operation.Handler, request, thisCall);
                newSession = thisCall.NewSessionId;
                FillErrors(response, 0, null);
            }
            catch (ServiceError error)
            {
                Log.Write("{0}: error {1} ({2})", operation.Proxy.Name, error.Code, error.Message);
                response = Activator.CreateInstance(operation.Proxy.ReturnType);
                FillErrors(response, error.Code, error.Message);
            }

            var output = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                if (operation.SendsSession && newSession != null)
                {
                    writer.WriteStartElement("soap", "Header", SoapNamespace);
                    writer.WriteElementString("session", SessionNamespace, newSession);
                    writer.WriteEndElement();
                }
                writer.WriteStartElement("soap", "Body", SoapNamespace);
                operation.Response.Serialize(writer, new[] { response });
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            WriteResponse(context, 200, output.ToArray());
        }

        /// <summary>Every answer carries an error member (of whatever name): code 0 on success.</summary>
        private static void FillErrors(object response, int code, string description)
        {
            if (response == null)
                return;
            foreach (PropertyInfo property in response.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(IBardWSError) && property.CanWrite && (code != 0 || property.GetValue(response, null) == null))
                    property.SetValue(response, new IBardWSError { code = code, desc = description, uuid = code == 0 ? null : Guid.NewGuid().ToString() }, null);
            }
        }

        private static void WriteFault(HttpListenerContext context, string message)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace + "\"><soap:Body><soap:Fault>" +
                         "<faultcode>soap:Client</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message) + "</faultstring>" +
                         "</soap:Fault></soap:Body></soap:Envelope>";
            WriteResponse(context, 500, Encoding.UTF8.GetBytes(xml));
        }

        private static void WriteResponse(HttpListenerContext context, int status, byte[] bytes, string contentType = "text/xml; charset=utf-8")
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}

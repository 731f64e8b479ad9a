// Stand-in for the Magellan API SOAP service, which can't be had here: an HttpListener server
// speaking SOAP 1.1 document/literal (namespace http://MagellanAPI/) that answers GetContext,
// SetContext and Refresh from a MagellanData file. It reuses the client's wire classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace MagellanService
{
    public class MagellanServer
    {
        private const string Ns = "http://MagellanAPI/";
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";

        private readonly MagellanData _data;
        private readonly HttpListener _listener = new HttpListener();

        public MagellanServer(MagellanData data)
        {
            _data = data;
        }

        /// <summary>
        /// Listens on the folder of the service URL, for example http://localhost:8731/MagellanAPI/.
        /// </summary>
        public void Start(string serviceUrl)
        {
            _listener.Prefixes.Add(serviceUrl.Substring(0, serviceUrl.LastIndexOf('/') + 1));
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = new XmlDocument();
            request.Load(context.Request.InputStream);
            var call = (XmlElement)request.GetElementsByTagName("Body", SoapNs)[0].FirstChild;
            var output = new MemoryStream();
            var writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
            writer.WriteStartElement("soap", "Envelope", SoapNs);
            writer.WriteAttributeString("xmlns", "xsi", null, XsiNs);
            writer.WriteStartElement("Body", SoapNs);
            lock (_data)
            {
                var user = _data.Users.FirstOrDefault(u => u.Login == Text(call, "login"));
                string fault = user == null ? "userid not valid" : user.Password != Text(call, "password") ? "password not valid" : null;
                if (fault != null)
                {
                    context.Response.StatusCode = 500;
                    writer.WriteStartElement("Fault", SoapNs);
                    writer.WriteElementString("faultcode", "soap:Client");
                    writer.WriteElementString("faultstring", "<reason>" + fault + "</reason>");
                    writer.WriteEndElement();
                }
                else
                {
                    writer.WriteStartElement(call.LocalName + "Response", Ns);
                    if (call.LocalName == "GetContext")
                    {
                        writer.WriteStartElement("defaultPref", Ns);
                        if (user.Preference == null)
                            writer.WriteAttributeString("nil", XsiNs, "true");
                        writer.WriteString(user.Preference);
                        writer.WriteEndElement();
                    }
                    else if (call.LocalName == "SetContext")
                        user.Preference = Text(call, "mnemonicPreference");
                    else if (call.LocalName == "Refresh")
                        Refresh(call, user, writer);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Flush();
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(output.ToArray(), 0, (int)output.Length);
            context.Response.Close();
        }

        private void Refresh(XmlElement call, User user, XmlWriter writer)
        {
            var ids = (IgiSeriesIdForRefresh[])new XmlSerializer(typeof(IgiSeriesIdForRefresh[]), new XmlRootAttribute("seriesIds") { Namespace = Ns })
                .Deserialize(new XmlNodeReader(call["seriesIds", Ns]));
            var attributesOnly = XmlConvert.ToBoolean(Text(call, "attributesOnly"));
            var startDate = Date(call, "startDate");
            var endDate = Date(call, "endDate");
            var results = ids.Select(id => Refresh(id, user, attributesOnly, startDate, endDate)).ToArray();
            new XmlSerializer(typeof(IgiRefreshResult[]), new XmlRootAttribute("RefreshResult") { Namespace = Ns }).Serialize(writer, results);
        }

        /// <summary>
        /// Blank parts of the id match anything; a bank or series type that no series has is
        /// reported as invalid.
        /// </summary>
        private IgiRefreshResult Refresh(IgiSeriesIdForRefresh id, User user, bool attributesOnly, DateTime? startDate, DateTime? endDate)
        {
            var matches = _data.Series.Where(s => string.Equals(s.Mnemonic, id.Mnemonic, StringComparison.OrdinalIgnoreCase)).ToList();
            if (matches.Count == 0)
                return new IgiRefreshResult { Status = SeriesStatus.NotExists };
            if (!string.IsNullOrEmpty(id.Bank))
            {
                if (_data.Series.All(s => s.Bank != id.Bank))
                    return new IgiRefreshResult { Status = SeriesStatus.InvalidBank };
                matches = matches.Where(s => s.Bank == id.Bank).ToList();
            }
            if (!string.IsNullOrEmpty(id.SeriesType))
            {
                if (_data.Series.All(s => s.SeriesType != id.SeriesType))
                    return new IgiRefreshResult { Status = SeriesStatus.InvalidSeriesType };
                matches = matches.Where(s => s.SeriesType == id.SeriesType).ToList();
            }
            if (!string.IsNullOrEmpty(id.Version))
                matches = matches.Where(s => s.Version == id.Version).ToList();

            if (matches.Count == 0)
                return new IgiRefreshResult { Status = SeriesStatus.NotExists };
            if (matches.Count > 1)
                return new IgiRefreshResult { Status = SeriesStatus.Ambiguous };
            var series = matches[0];
            if (!user.IsSubscribed(series.Bank))
                return new IgiRefreshResult { Status = SeriesStatus.Unsubscribed };
            if (id.SyncTime >= series.LastUpdate)
                return new IgiRefreshResult { Status = SeriesStatus.UpToDate };

            var result = new IgiRefreshResult { Status = SeriesStatus.Ok, Series = series.ToHeader(), SyncTime = series.LastUpdate };
            if (!attributesOnly)
            {
                var values = series.Observations();
                var inWindow = new List<double>();
                for (var i = 0; i < values.Length; i++)
                {
                    var date = series.DateOf(i);
                    if ((startDate == null || date >= startDate) && (endDate == null || date <= endDate))
                        inWindow.Add(values[i]);
                }
                result.Observations = new IgiObservations { Vector = inWindow.ToArray() };
            }
            return result;
        }

        private static string Text(XmlElement call, string name)
        {
            var element = call[name, Ns];
            return element == null || element.GetAttribute("nil", XsiNs) == "true" ? null : element.InnerText;
        }

        private static DateTime? Date(XmlElement call, string name)
        {
            var text = Text(call, name);
            return text == null ? (DateTime?)null : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
        }
    }
}

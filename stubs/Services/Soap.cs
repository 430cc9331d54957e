// Plain stand-in for the maker's web services (collection service, credit gateway), which cannot
// be had here. This file: reading a SOAP 1.1 request (document/literal, wrapped) and writing its
// answer in the shape the project's SoapHttpClientProtocol proxies read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ServicesStandIn
{
    /// <summary>
    /// One SOAP call: the method (the body's first element) and its parameters by name.
    /// </summary>
    public class SoapRequest
    {
        public string Method;
        public Dictionary<string, string> Parameters = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>A parameter's text; "" when it was not sent (a null string is left out).</summary>
        public string this[string name]
        {
            get
            {
                string value;
                return Parameters.TryGetValue(name, out value) ? value ?? "" : "";
            }
        }

        public static SoapRequest Parse(string body)
        {
            var doc = XDocument.Parse(body);
            var envelope = doc.Root;
            var bodyElement = envelope?.Elements().FirstOrDefault(e => e.Name.LocalName == "Body");
            var call = bodyElement?.Elements().FirstOrDefault();
            if (call == null)
            {
                throw new InvalidDataException("no SOAP body");
            }
            var request = new SoapRequest { Method = call.Name.LocalName };
            foreach (var p in call.Elements())
            {
                request.Parameters[p.Name.LocalName] = p.Value;
            }
            return request;
        }
    }

    /// <summary>
    /// An answer value: a text, a record (fields in order; a null field is left out, so the
    /// proxy reads null) or a list of records (each written as an element named ItemName).
    /// </summary>
    public class SoapRecord
    {
        public readonly List<KeyValuePair<string, object>> Fields = new List<KeyValuePair<string, object>>();

        public SoapRecord Add(string name, object value)
        {
            Fields.Add(new KeyValuePair<string, object>(name, value));
            return this;
        }
    }

    public class SoapList
    {
        public string ItemName;
        public List<SoapRecord> Items = new List<SoapRecord>();

        public SoapList(string itemName, IEnumerable<SoapRecord> items)
        {
            ItemName = itemName;
            Items.AddRange(items);
        }
    }

    /// <summary>
    /// Ends a call with a SOAP fault; the proxy throws a SoapException with the message.
    /// </summary>
    public class SoapFaultException : Exception
    {
        public SoapFaultException(string message) : base(message)
        {
        }
    }

    public static class Soap
    {
        public const string Namespace = "http://tempuri.org/";
        private const string EnvelopeNs = "http://schemas.xmlsoap.org/soap/envelope/";

        public static string Response(string method, object result)
        {
            return Write(w =>
            {
                w.WriteStartElement(method + "Response", Namespace);
                WriteValue(w, method + "Result", result);
                w.WriteEndElement();
            });
        }

        public static string Fault(string message)
        {
            return Write(w =>
            {
                w.WriteStartElement("soap", "Fault", EnvelopeNs);
                w.WriteElementString("faultcode", "soap:Server");
                w.WriteElementString("faultstring", message ?? "");
                w.WriteElementString("detail", "");
                w.WriteEndElement();
            });
        }

        private static string Write(Action<XmlWriter> body)
        {
            var sb = new StringBuilder();
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = false };
            using (var sw = new Utf8StringWriter(sb))
            using (var w = XmlWriter.Create(sw, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", EnvelopeNs);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteStartElement("soap", "Body", EnvelopeNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            return sb.ToString();
        }

        private static void WriteValue(XmlWriter w, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            w.WriteStartElement(name, Namespace);
            var record = value as SoapRecord;
            var list = value as SoapList;
            if (record != null)
            {
                foreach (var field in record.Fields)
                {
                    WriteValue(w, field.Key, field.Value);
                }
            }
            else if (list != null)
            {
                foreach (var item in list.Items)
                {
                    WriteValue(w, list.ItemName, item);
                }
            }
            else if (value is bool)
            {
                w.WriteString((bool)value ? "true" : "false");
            }
            else
            {
                w.WriteString(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            w.WriteEndElement();
        }

        private class Utf8StringWriter : StringWriter
        {
            public Utf8StringWriter(StringBuilder sb) : base(sb)
            {
            }

            public override Encoding Encoding => new UTF8Encoding(false);
        }
    }
}

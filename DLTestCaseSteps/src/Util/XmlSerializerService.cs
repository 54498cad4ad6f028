/*
 * Serializes objects to XML strings or files and reads them back through one shared instance. Each
 * call picks a serializer from the type's attributes: DataContractSerializer when DataContract or
 * DataMember is defined on the type, else XmlSerializer. String conversions use Encoding.Default
 * both ways, so a string from Serialize can be passed to Deserialize.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.Util
{
    public sealed class XmlSerializerService
    {
        #region singleton
        private XmlSerializerService() { }
        /// <summary>
        /// The constructor is private, so instances come only through SingletonProvider.
        /// </summary>
        public static XmlSerializerService Service
        {
            get
            {
                return SingletonProvider<XmlSerializerService>.Instance;
            }
        }
        #endregion

        public string Serialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                // A namespace set holding one empty qualified name stops XmlSerializer from adding
                // its default xsi and xsd declarations to the root element.
                serializer.Serialize(ms, obj ,new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName()}));
                return Encoding.Default.GetString(ms.ToArray());
            }
        }

        public void SerializeToFile(Object obj, string path)
        {
            // Locks on the shared instance so concurrent writes through this service run one at a
            // time.
            lock (this)
            {
                // FileMode.Create truncates an existing file, so the old content is replaced, not
                // appended to.
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                {
                    // With inherit true, an attribute declared on a base class also counts, so
                    // subclasses of data-contract types take the DataContract path.
                    if (obj.GetType().IsDefined(typeof(DataContractAttribute), true) || obj.GetType().IsDefined(typeof(DataMemberAttribute), true))
                        SerializeDC(fs, obj);
                    else
                        SerializeXS(fs, obj);
                }
            }
        }
       

        public void SerializeXS(Stream stream, Object obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            serializer.Serialize(stream, obj ,new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName()}));
        }

        public void SerializeDC(Stream stream, Object obj)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            // Disposing the XmlWriter flushes its buffered output into the stream before the
            // caller closes that stream.
            using (XmlWriter xw = XmlWriter.Create(stream, settings))
            {
                DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
                serializer.WriteObject(xw, obj);
            }
        }

        public TReturn Deserialize<TReturn>(string xmlString)
        {
            using (MemoryStream ms = new MemoryStream(Encoding.Default.GetBytes(xmlString)))
            {
                return this.Deserialize<TReturn>(ms);
            }
        }

        public TReturn DeserializeFromFile<TReturn>(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return this.Deserialize<TReturn>(fs);
            }
        }

        public TReturn Deserialize<TReturn>(Stream stream)
        {
            Type returnType = typeof(TReturn);
            // Checks the requested type TReturn, not the runtime type that SerializeToFile checks,
            // so the choice of reader follows the declared type.
            if (returnType.IsDefined(typeof(DataContractAttribute), true) ||
                returnType.IsDefined(typeof(DataMemberAttribute), true))
                return this.DeserializeDC<TReturn>(stream);
            else
                return this.DeserializeXS<TReturn>(stream);
        }

         private TReturn DeserializeXS<TReturn>(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TReturn));
            return (TReturn)serializer.Deserialize(stream);
        }

        private TReturn DeserializeDC<TReturn>(Stream stream)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(TReturn));
            return (TReturn)serializer.ReadObject(stream);
        }

        /// <summary>
        /// Writes every start element with no prefix and an empty namespace, and writes a trace
        /// line when created.
        /// </summary>
        private class XmlWriterWithoutNamespace : XmlTextWriter
        {
            public override void WriteStartElement(string prefix, string localName, string ns)
            {
                base.WriteStartElement(null, localName, "");
            }

            public XmlWriterWithoutNamespace(Stream s, Encoding e) : base(s, e)
            {
                Trace.WriteLine("testing...");
            }
        }
    }
}

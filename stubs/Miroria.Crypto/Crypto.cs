// Stand-in for Miroria.Crypto, which reads the test manager's configuration files (platform,
// session, UE files). It reads plain XML only: a file marked encrypted is refused, never decoded.
using System;
using System.Xml;

namespace Miroria
{
    public class Crypto
    {
        private readonly string m_Path;
        private bool m_Encrypted = true;

        public Crypto(string path)
        {
            m_Path = path;
        }

        /// <summary>
        /// Whether the file is encrypted; callers set false to read a plain file.
        /// </summary>
        public bool Encrypted
        {
            get { return m_Encrypted; }
            set { m_Encrypted = value; }
        }

        /// <summary>
        /// The file as an XML document.
        /// </summary>
        public XmlDocument Document
        {
            get
            {
                if (m_Encrypted)
                    throw new NotSupportedException("Encrypted files are not read: " + m_Path);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(m_Path);
                return doc;
            }
        }
    }
}

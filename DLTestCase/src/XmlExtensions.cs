using System.Xml;

namespace DLTestCase
{
    public static class XmlExtensions
    {
        /// <summary>
        /// The attribute's value, or defaultValue when the node has no such attribute.
        /// </summary>
        public static string GetAttribute(XmlNode node, string name, string defaultValue)
        {
            XmlAttribute attr = node.Attributes == null ? null : node.Attributes[name];
            return attr == null ? defaultValue : attr.Value;
        }
    }
}

using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace DorteRa.Common
{
	/// <summary>
	/// XML helpers of the DorteRa common library. ToString gives an object's XmlSerializer form,
	/// as AthenaController logs it; the file helpers are in DorteRa.XmlUtilities.XmlFileHandler.
	/// </summary>
	public class XmlFile
	{
		public static string ToString(object obj)
		{
			StringBuilder text = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.OmitXmlDeclaration = true;

			using (XmlWriter writer = XmlWriter.Create(text, settings))
			{
				XmlSerializer serializer = new XmlSerializer(obj.GetType());
				serializer.Serialize(writer, obj);
			}
			return text.ToString();
		}
	}
}

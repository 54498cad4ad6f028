/*
 * Writes an object to an XML file and reads one back with XmlSerializer, using the object's
 * runtime type for writing and a caller-given type for reading. Each method closes its file in a
 * finally block, and errors reach the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml;

namespace DorteRa.XmlUtilities
{
	public class XmlFileHandler
	{
		public static bool SaveToFile(string filename, object obj)
		{
            bool result = true;
			XmlTextWriter textWriter = null;

			try
			{
				textWriter = new XmlTextWriter(filename, Encoding.UTF8);
				textWriter.Formatting = Formatting.Indented;
				textWriter.Indentation = 2;
				textWriter.WriteStartDocument(true);

				// The runtime type drives serialization, so a derived object writes its own
				// members; a null obj throws here.
				XmlSerializer serializer  = new XmlSerializer(obj.GetType());
				serializer.Serialize(textWriter,obj);
            }
            catch
            {
                result = false;
                // Because of this rethrow, SaveToFile never returns false; the flag only steers
                // the finally block.
                throw;
            }
            finally
            {
                if(textWriter!= null)
                {
                    // The document is ended only after a good serialize. After a failed one, Close
                    // still releases the file, and the serializer's own error reaches the caller.
                    if(result)
                        textWriter.WriteEndDocument();
                    textWriter.Close();
                }
			}

            return result;
		}

		public static object ReadFromFile(string filename,Type objType)
		{
			StreamReader file = null;
			try
			{
				file = new StreamReader(filename);
				XmlTextReader textReader = new XmlTextReader(file);
				// A null resolver keeps the reader from fetching external entities or DTDs.
				textReader.XmlResolver = null;

				XmlSerializer serializer = new XmlSerializer(objType);
				return serializer.Deserialize(textReader);
			}
			catch
			{
				throw;
			}
			finally
			{
				if(file != null)
					file.Close();
			}
		}
    }
}

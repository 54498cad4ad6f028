namespace DorteRa.Athena
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using DorteRa.Athena.Classes;
    using DorteRa.Athena.Exceptions;

    /// <summary>
    /// The framing of the Athena link, for the client and the server alike: one message is a
    /// 4-byte length in network byte order, then the message's XmlSerializer form in UTF-8. The
    /// root element is the class name in DorteRa.Athena.Classes, which tells the reader the type.
    /// </summary>
    public class AthenaMessage
    {
        public static void Write( Stream stream, object message )
        {
            MemoryStream body = new MemoryStream();
            new XmlSerializer( message.GetType() ).Serialize( body, message );

            byte[] length = BitConverter.GetBytes( IPAddress.HostToNetworkOrder( (int)body.Length ) );
            stream.Write( length, 0, length.Length );
            stream.Write( body.GetBuffer(), 0, (int)body.Length );
            stream.Flush();
        }

        /// <summary>
        /// Reads the next message; null when the other side closed the connection before one.
        /// </summary>
        public static object Read( Stream stream )
        {
            byte[] length = ReadBytes( stream, 4 );
            if( length == null )
            {
                return( null );
            }
            byte[] body = ReadBytes( stream, IPAddress.NetworkToHostOrder( BitConverter.ToInt32( length, 0 ) ) );
            if( body == null )
            {
                throw new AthenaServerException( "The connection closed inside a message." );
            }

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;
            using( XmlReader reader = XmlReader.Create( new MemoryStream( body ), settings ) )
            {
                reader.MoveToContent();
                Type type = typeof( AthenaAckV1 ).Assembly.GetType( typeof( AthenaAckV1 ).Namespace + "." + reader.LocalName );
                if( type == null )
                {
                    throw new AthenaServerException( "Unknown Athena message: " + reader.LocalName );
                }
                return( new XmlSerializer( type ).Deserialize( reader ) );
            }
        }

        private static byte[] ReadBytes( Stream stream, int count )
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while( done < count )
            {
                int n = stream.Read( buffer, done, count - done );
                if( n == 0 )
                {
                    return( null );
                }
                done += n;
            }
            return( buffer );
        }
    }
}

namespace DorteRa.Athena
{
    using System;
    using System.Net.Sockets;
    using DorteRa.Athena.Classes;
    using DorteRa.Athena.Exceptions;

    /// <summary>
    /// Client of the Athena test server: one TCP connection, opened by the constructor, and one
    /// request and one reply (AthenaMessage) per call.
    /// </summary>
    public class AthenaController : IDisposable
    {
        private TcpClient       mClient;
        private NetworkStream   mStream;

        public AthenaController( string ipAddress, int port )
        {
            mClient = new TcpClient();
            mClient.Connect( ipAddress, port );
            mStream = mClient.GetStream();
        }

        /// <summary>
        /// Status of the action the server gave this ID.
        /// </summary>
        public AthenaStatusResponseV1 GetActionStatus( int actionId )
        {
            return( (AthenaStatusResponseV1)Exchange( new AthenaStatusRequestV1( actionId ) ) );
        }

        /// <summary>
        /// Throughput results of the action the server gave this ID.
        /// </summary>
        public AthenaThroughputTestResultV1 GetThroughputResults( int actionId )
        {
            return( (AthenaThroughputTestResultV1)Exchange( new AthenaResultsRequestV1( actionId ) ) );
        }

        /// <summary>
        /// Sends the request and reads the reply to it.
        /// </summary>
        private object Exchange( object request )
        {
            AthenaMessage.Write( mStream, request );
            object reply = AthenaMessage.Read( mStream );
            if( reply == null )
            {
                throw new AthenaServerException( "The Athena server closed the connection." );
            }
            return( reply );
        }

        public void Dispose()
        {
            if( mStream != null )
            {
                mStream.Close();
            }
            mClient.Close();
        }
    }
}

// Stands in for the Athena test server: a console program on 127.0.0.1 that takes throughput
// tests, runs them one at a time as UDP traffic over the loopback interface, and answers status
// and results requests from its own table of actions. Messages are framed by the client's
// DorteRa.Athena.AthenaMessage. It answers no other request (UnknownCommand), so it never
// reports a licence key as valid.
namespace AthenaServer
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using DorteRa.Athena;
    using DorteRa.Athena.Classes;

    public class AthenaTestServer
    {
        private class Action
        {
            public AthenaThroughputTestV1       Test;
            public StatusEnum                   Status;
            public AthenaThroughputTestResultV1 Result = new AthenaThroughputTestResultV1();
        }

        private TcpListener                 mListener;
        private Dictionary<int, Action>     mActions = new Dictionary<int, Action>();
        private Queue<Action>               mQueue   = new Queue<Action>();
        private Action                      mRunning;
        private int                         mNextId  = 1;

        /// <summary>
        /// Port 0 takes a free port; Port tells which.
        /// </summary>
        public AthenaTestServer( int port )
        {
            mListener = new TcpListener( IPAddress.Loopback, port );
            mListener.Start();
            new Thread( Accept ) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ( (IPEndPoint)mListener.LocalEndpoint ).Port; }
        }

        public void Stop()
        {
            mListener.Stop();
        }

        public static void Main( string[] args )
        {
            AthenaTestServer server = new AthenaTestServer( args.Length > 0 ? int.Parse( args[0] ) : 5050 );
            Console.WriteLine( "Athena server stand-in on 127.0.0.1:" + server.Port );
            Thread.Sleep( Timeout.Infinite );
        }

        private void Accept()
        {
            try
            {
                while( true )
                {
                    TcpClient client = mListener.AcceptTcpClient();
                    new Thread( () => Serve( client ) ) { IsBackground = true }.Start();
                }
            }
            catch( SocketException ) { }
            catch( ObjectDisposedException ) { }
        }

        private void Serve( TcpClient client )
        {
            using( client )
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    object request;
                    while( ( request = AthenaMessage.Read( stream ) ) != null )
                    {
                        AthenaMessage.Write( stream, Answer( request ) );
                    }
                }
                catch( Exception ex )
                {
                    Console.WriteLine( "Connection dropped: " + ex.Message );
                }
            }
        }

        private object Answer( object request )
        {
            lock( mActions )
            {
                Action action;
                if( request is AthenaThroughputTestV1 )
                {
                    action = new Action { Test = (AthenaThroughputTestV1)request, Status = StatusEnum.Pending };
                    int id = mNextId++;
                    mActions[id] = action;
                    mQueue.Enqueue( action );
                    StartNext();
                    return new AthenaAckV1( id, action.Status );
                }
                if( request is AthenaStatusRequestV1 )
                {
                    int id = ( (AthenaStatusRequestV1)request ).ActionID;
                    if( !mActions.TryGetValue( id, out action ) )
                    {
                        return new AthenaStatusResponseV1( id, StatusEnum.Unknown ) { ErrorMsg = "Unknown action ID " + id };
                    }
                    return new AthenaStatusResponseV1( id, action.Status ) { ErrorMsg = action.Result.ErrorMessage == "" ? "OK" : action.Result.ErrorMessage };
                }
                if( request is AthenaResultsRequestV1 )
                {
                    int id = ( (AthenaResultsRequestV1)request ).ActionID;
                    if( !mActions.TryGetValue( id, out action ) )
                    {
                        return new AthenaThroughputTestResultV1 { Status = StatusEnum.Unknown, ErrorMessage = "Unknown action ID " + id };
                    }
                    action.Result.Status = action.Status;
                    return action.Result;
                }
                return new AthenaStatusResponseV1( 0, StatusEnum.UnknownCommand ) { ErrorMsg = "Unknown command " + request.GetType().Name };
            }
        }

        /// <summary>
        /// Starts the next queued action when none runs (called under the lock).
        /// </summary>
        private void StartNext()
        {
            if( mRunning != null || mQueue.Count == 0 )
            {
                return;
            }
            Action action = mRunning = mQueue.Dequeue();
            action.Status = StatusEnum.Running;
            new Thread( () =>
            {
                StatusEnum status = StatusEnum.Complete;
                try
                {
                    Run( action.Test, action.Result );
                }
                catch( Exception ex )
                {
                    status = ex is NotSupportedException ? StatusEnum.NotImplemented : StatusEnum.Error;
                    action.Result.ErrorMessage = ex.Message;
                }
                lock( mActions )
                {
                    action.Status = status;
                    mRunning = null;
                    StartNext();
                }
            } ) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs the test: the directions it names at once, each for Duration seconds.
        /// </summary>
        private static void Run( AthenaThroughputTestV1 test, AthenaThroughputTestResultV1 result )
        {
            if( test.Protocol != ProtocolEnum.UDP )
            {
                throw new NotSupportedException( test.Protocol + " tests are not run by this server." );
            }
            result.Protocol   = test.Protocol;
            result.Direction  = test.Direction;
            result.Duration   = test.Duration;
            result.PacketSize = test.Downlink.PacketSize;

            Exception failure = null;
            List<Thread> directions = new List<Thread>();
            if( test.Direction != DirectionEnum.Uplink )
            {
                directions.Add( new Thread( () => { try { Transfer( test.Downlink, test.Duration, result.Downlink ); } catch( Exception ex ) { failure = ex; } } ) );
            }
            if( test.Direction != DirectionEnum.Downlink )
            {
                directions.Add( new Thread( () => { try { Transfer( test.Uplink, test.Duration, result.Uplink ); } catch( Exception ex ) { failure = ex; } } ) );
            }
            directions.ForEach( t => { t.IsBackground = true; t.Start(); } );
            directions.ForEach( t => t.Join() );
            if( failure != null )
            {
                throw failure;
            }
        }

        /// <summary>
        /// Sends PacketSize-byte datagrams over loopback for the duration as the traffic mode says
        /// (Fixed: one each Interval ms; Burst: BurstDuration ms of traffic, then that times the
        /// ratio of pause; Maximum and IPERF: without pause), and counts what arrives. The average
        /// throughput is the bytes received over the duration, in Mbps.
        /// </summary>
        private static void Transfer( AthenaThroughputSettingsV1 settings, short duration, AthenaChannelThrouputResultsV1 channel )
        {
            byte[] packet = new byte[settings.PacketSize];
            using( UdpClient receiver = new UdpClient( new IPEndPoint( IPAddress.Loopback, 0 ) ) )
            using( UdpClient sender = new UdpClient( AddressFamily.InterNetwork ) )
            {
                IPEndPoint to = (IPEndPoint)receiver.Client.LocalEndPoint;
                long received = 0;
                bool sending = true;
                receiver.Client.ReceiveTimeout = 100;
                Thread counter = new Thread( () =>
                {
                    IPEndPoint from = null;
                    while( true )
                    {
                        try { receiver.Receive( ref from ); received++; }
                        catch( SocketException ) { if( !sending ) { break; } }
                    }
                } ) { IsBackground = true };
                counter.Start();

                try
                {
                    Stopwatch clock = Stopwatch.StartNew();
                    long burstStart = 0;
                    while( clock.ElapsedMilliseconds < duration * 1000L )
                    {
                        if( settings.TrafficMode == TrafficEnum.Burst && clock.ElapsedMilliseconds - burstStart >= (int)settings.BurstDuration )
                        {
                            Thread.Sleep( (int)settings.BurstDuration * (int)settings.TrafficToPauseRatio );
                            burstStart = clock.ElapsedMilliseconds;
                            continue;
                        }
                        sender.Send( packet, packet.Length, to );
                        channel.PacketsSent++;
                        if( settings.TrafficMode == TrafficEnum.Fixed && settings.Interval > 0 )
                        {
                            Thread.Sleep( settings.Interval );
                        }
                    }
                }
                finally
                {
                    sending = false;
                    counter.Join();
                }
                channel.PacketsRecieved = received;
                channel.AvgThroughput = duration > 0 ? received * packet.Length * 8F / duration / 1000000F : 0F;
            }
        }
    }
}

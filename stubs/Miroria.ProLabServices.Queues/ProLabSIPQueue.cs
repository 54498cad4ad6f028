// Stand-in for the ProLab services' SIP result queue (Miroria.ProLabServices.Queues.Queues): one
// shared queue that raises SIPResultArrived for each SIP/XCAP result the ProLab IMS server
// reports. Here only a caller's own Arrive call raises it.
namespace Miroria.ProLabServices.Queues.Queues
{
    public class ProLabSIPQueue
    {
        public delegate void SIPResultAvailable(string ResultType, string sXmlString);

        public event SIPResultAvailable SIPResultArrived;

        static readonly ProLabSIPQueue instance = new ProLabSIPQueue();

        public static ProLabSIPQueue Instance() { return instance; }

        /// <summary>A result reaching the queue: every subscriber gets it.</summary>
        public void Arrive(string resultType, string xml)
        {
            SIPResultAvailable handler = SIPResultArrived;
            if (handler != null) handler(resultType, xml);
        }
    }
}

// Stand-in for the RRC ASN.1 encoder's building of the MEASUREMENT CONTROL message (its UPER bytes)
// that the measurement control steps send to the UE. It encodes nothing: it records each request
// and hands out, in order, the encodings a test has queued in Encoded.
using System;
using System.Collections.Generic;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    public partial class MessageCreator
    {
        public List<object[]> MessagesCreated { get; } = new List<object[]>();
        public Queue<byte[]> Encoded { get; } = new Queue<byte[]>();

        public byte[] CreateMeasurementControlMessage(Enum messageType, Enum eventCategory, Enum eventIDs)
        {
            MessagesCreated.Add(new object[] { messageType, eventCategory, eventIDs });
            return Encoded.Dequeue();
        }
    }
}

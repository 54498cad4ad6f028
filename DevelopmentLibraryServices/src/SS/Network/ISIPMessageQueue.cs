/*
 * Cursor-style access to a queue of SIP messages: CurrentPosition and EndOfData track a read
 * position, and the FindSIPMessage overloads search with or without a rule or a timeout. The
 * GetMessage overloads return the message, direction, timestamp or pass status through out
 * parameters.
 */
namespace DevelopmentLibraryServices.SS.Network
{
    public interface ISIPMessageQueue
    {
        object CurrentPosition { get; set; }
        bool EndOfData { get; }
        bool FindSIPMessage();
        bool FindSIPMessage(object SearchRule);
        void FindSIPMessage( int timeout, out string timestamp, out string description, out bool passed );
        void GetMessage(out string message, out int direction);
        void GetMessage(out string message, out int direction, out string timestamp, out int instanceId, out int serverNum);
        void GetMessage(out string timestamp, out string description, out bool passed);
    }
}

// Stand-in for the LTE over-the-air message decoder (Miroria.LTE.OTA): the singleton the
// network-emulator wrappers connect to the LTE message stream.
using System;

namespace Miroria.LTE.OTA
{
    public partial class LTEMessages
    {
        public bool NasEnable { get; set; }
    }

    public class LTEOTAUtilities
    {
        static LTEOTAUtilities instance;
        public LTEMessages LTEMessages { get; } = new LTEMessages();
        public bool Connected { get; private set; }

        public static LTEOTAUtilities Instance()
        {
            if (instance == null) instance = new LTEOTAUtilities();
            return instance;
        }
        public void ConnectToLTE() { Connected = true; }
        public void DisconnectFromLTE() { Connected = false; }
        public void Shutdown() { instance = null; }
    }
}

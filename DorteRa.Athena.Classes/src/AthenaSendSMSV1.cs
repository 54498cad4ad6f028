/*
 * Holds a DeviceId, Number and Message. The two-argument constructor sets only Number and Message,
 * leaving DeviceId at 0 for the caller to assign.
 */
using System;


namespace DorteRa.Athena.Classes {
    public class AthenaSendSMSV1 {
        public Int32 DeviceId;
        public string Number = "";
        public string Message = "";

        public AthenaSendSMSV1() { }

        public AthenaSendSMSV1(string Number, string Message) {
            this.Number = Number;
            this.Message = Message;
        }
    }
}

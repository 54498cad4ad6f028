/*
 * Plain data holder for one row of a client summary, with a MAC, access point name, slot, status,
 * auth, WLAN number and protocol; GetClientDetail matches rows by MacAddr and copies Protocol,
 * Status and WLAN from the matching row.
 */
namespace AccessPointController
{
    public class ClientSummaryInfo
    {
        private string _macAddr = "";
        public string MacAddr
        {
            get { return _macAddr; }
            set { _macAddr = value; }
        }
        private string _apName = "";
        public string ApName
        {
            get { return _apName; }
            set { _apName = value; }
        }
        private string _slot = "";
        public string Slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private string _status = "";
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _auth = "";
        public string Auth
        {
            get { return _auth; }
            set { _auth = value; }
        }
        /// <summary>
        /// WLAN is numeric, unlike the other fields, and reads 0 until set; the string fields start
        /// as empty strings.
        /// </summary>
        private int _wlan = 0;
        public int WLAN
        {
            get { return _wlan; }
            set { _wlan = value; }
        }
        private string _protocol = "";
        public string Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }
    }// ClientSummaryInfo
}

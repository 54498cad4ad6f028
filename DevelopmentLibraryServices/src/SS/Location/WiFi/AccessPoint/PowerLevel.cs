/*
 * Holds the transmit power, path loss and receive power for one WiFi access point and sends them
 * to the WiFi simulator. Each setter checks its value against a range, stores it and raises a
 * dirty flag. Commit sends only the flagged values, in the order transmit power, path loss,
 * receive power, clearing each flag after its call succeeds. The access point is addressed as
 * m_ApNdx plus one.
 */
using System;

namespace DevelopmentLibraryServices.SS.Location.WiFi.AccessPoint
{
    public class PowerLevel : BaseConfigurationStep
    {  //constructor variables
        [NonSerialized]
        internal WiFi WIFIRef;      //It holds the wifi instance 
        /// <summary>
        /// Index of this access point as passed to the constructor. Every simulator call sends
        /// m_ApNdx + 1, so 2 is sent as 3.
        /// </summary>
        private UInt32 m_ApNdx;     //It holds the ap index

        //setter variables
#region Getter and setter declaration for Tx power
        private bool m_APTxPower_IsDirty;
        private UInt32 m_TxPower;
        public UInt32 TxPower
        {
            get
            {
                return (m_TxPower);
            }
            set
            {
                  // Bounds are inclusive: 15 is stored, while 16 throws and leaves the stored
                  // value and its dirty flag unchanged.
                  if ((value >= 0) && (value <= 15))
                {
                    m_APTxPower_IsDirty = true;
                    m_TxPower = value;
                }
                else
                {
                    throw new Exception("Access Point Tx Power should be 0 to 15" );
                }
            }
        }
#endregion

#region getter and setter declaration of path loss

        private bool m_APPathLoss_IsDirty;
        private float m_PathLoss;

        public float PathLoss
        {
            get
            {
                return (m_PathLoss);
            }
            set
            {
                // Inclusive range: 40 and 100 are accepted, 39.5 throws.
                if ((value >= 40) && (value <= 100))
                {
                    m_APPathLoss_IsDirty = true;
                    m_PathLoss = value;
                }
                else
                {
                    throw new Exception("Access Point Path Loss should be 40 to 100");
                }
            }
        }
#endregion

#region Getter and setter declaration of Receiver power
        private bool m_APRxPower_IsDirty;
        private float m_RxPower;

        public float RxPower
        {
            get
            {
                return (m_RxPower);
            }
            set
            {
                // Inclusive range of negative values: -25 is accepted, -24 throws.
                if ((value >= -100) && (value <= -25))
                {
                    m_APRxPower_IsDirty = true;
                    m_RxPower = value;
                }
                else
                {
                    throw new Exception("Access Point Rx Power should be -100 to -25");
                }
            }
        }

#endregion


        public PowerLevel(WiFi WIFIInstance, UInt32 APNdx)
        {
            m_ApNdx = APNdx;
            WIFIRef = WIFIInstance;
            InitializeVars();
            // Clears all three flags after the reset, so nothing is sent until a property is
            // assigned.
            SetDirtyBits(false);          
        }

        WiFiSimulatorLib.WiFiSimAPI WifiSimObj;

        protected override void InitializeVars()
        {
            // PathLoss and RxPower start at 0, which lies outside their setters' ranges. The
            // getters return 0 until a value is assigned.
            m_TxPower = 0;
            m_PathLoss = 0;
            m_RxPower = 0;
         }

        /// <summary>
        /// Sets all three dirty flags to the same state; the constructor calls it with false.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_APTxPower_IsDirty = DirtyBitState;
            m_APPathLoss_IsDirty = DirtyBitState;
            m_APRxPower_IsDirty=DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            string error_message;
            try
            {
                if (m_APTxPower_IsDirty == true)
                {
                    // The simulator handle is fetched again inside each dirty block and kept in
                    // WifiSimObj.
                    WifiSimObj = (WiFiSimulatorLib.WiFiSimAPI)WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);
                    DLSMain.InstrumentAPITrace("WIFI.SetTransmitpower", new object[] { m_ApNdx + 1, m_TxPower });
                    WifiSimObj.SetTransmitpower(m_ApNdx + 1, m_TxPower);
                    // The flag is cleared after the simulator call, so if the call throws, this
                    // value is resent on the next Commit; the same holds for the two blocks below.
                    m_APTxPower_IsDirty = false;
                }

                if (m_APPathLoss_IsDirty == true)
                {
                    WifiSimObj = (WiFiSimulatorLib.WiFiSimAPI)WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);
                    DLSMain.InstrumentAPITrace("WIFI.SetPathLoss", new object[] { m_ApNdx + 1, m_PathLoss });
                    WifiSimObj.SetPathLoss(m_ApNdx + 1, m_PathLoss);
                    m_APPathLoss_IsDirty = false;
                }
                if (m_APRxPower_IsDirty == true)
                {
                    WifiSimObj = (WiFiSimulatorLib.WiFiSimAPI)WIFIRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);
                    DLSMain.InstrumentAPITrace("WIFI.SetReceiverPower", new object[] { m_ApNdx + 1, m_RxPower });
                    WifiSimObj.SetReceiverPower(m_ApNdx + 1, m_RxPower);
                    m_APRxPower_IsDirty = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message adds a prefix to the
                // original message.
                error_message = "Error occurred in setting the transmitted power,recieving power and path loss : " + ex.Message.ToString();
                throw new Exception(error_message);
            }
            return result;
        }

        /// <summary>
        /// Assigns through the checked setters in the order transmit power, receive power, path
        /// loss. If one value is out of range, the values before it are already stored and flagged
        /// but Commit is not reached, so they stay pending for a later Commit.
        /// </summary>
        public DLSResultEnum Commit(UInt32 TxPower, float PathLoss, float RxPower)
        {            
            this.TxPower = TxPower;
            this.RxPower = RxPower;
            this.PathLoss = PathLoss;
            return Commit();
        }
    }
}

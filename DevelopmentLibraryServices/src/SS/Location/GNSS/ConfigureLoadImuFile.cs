using System;
using System.IO;
using Miroria.Drivers.GPSSimulator;
using SIMGENDRVLib;
namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>
    /// This class allows the LoadImuFile() during OEM Interface File Transfer.
    /// Sample Code:
    /// - GNSSSimulator.ConfigureLoadImuFile ImuObj = new GNSSSimulator.ConfigureLoadImuFile(DLSObj);
    ///    ImuObj.ImuFile = DLSObj.ExePath + "\\" + "QTest_EnglishCasino_10cm_Nav_Ttff5.imu";
    /// -  ImuObj.AidingIndex = 0;
    ///     ImuObj.Commit();   
    /// </summary>
    public class ConfigureLoadImuFile : BaseConfigurationStep
    {
        /// <summary>
        /// Reference to instance of DLSMain class.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;
        /// <summary>
        /// Dirty bit is persed private memeber of coresponding public property
        /// </summary>
        private bool m_ImuFile_IsDirty = new bool();
        /// <summary>
        /// Private member of corresponding public property
        /// </summary>
        private string m_ImuFile;
        /// <summary>
        /// Private member of corresponding public property
        /// </summary>
        private string m_ObjId;
        /// <summary>
        /// Private member of corresponding public property
        /// </summary>
        private short m_AidingIndex;
        /// <summary>
        ///  IMU file containing external aiding data
        /// </summary>
        public string ImuFile
        {
            get
            {
                return m_ImuFile;
            }
            set
            {
                string strtemp;
                // Path.GetExtension keeps the leading dot and is case sensitive here, so "x.IMU"
                // or a name with no extension is rejected.
                strtemp = Path.GetExtension(value);
                // A rejected value leaves the previous file and dirty flag untouched.
                if (strtemp == ".imu")
                {
                    m_ImuFile_IsDirty = true;
                    m_ImuFile = value;
                }
                else
                {
                    throw new DLSException("Set only '.imu' File");
                }
            }
        }
        /// <summary>
        /// Object ID: OSNAV RX sim 1 (1) ---- only one object...Sim unit... RTCM Filter 1 (15) --- RTK Rovering device Simulator 1 (16)
        /// </summary>   
        public string ObjId
        {
            get
            {
                return m_ObjId;
            }
            set
            {
                // Changing only the object ID or aiding index also marks the step dirty, so Commit
                // reloads the current file with the new target.
                m_ImuFile_IsDirty = true;
                m_ObjId = value;
            }
        }
        /// <summary>
        /// Index of Aiding. Reset(0)/Updata() -- if Reset(0), it resets the previous loaded IMU file data
        /// </summary>   
        public short AidingIndex
        {
            get
            {
                return m_AidingIndex;
            }
            set
            {
                m_ImuFile_IsDirty = true;
                m_AidingIndex = value;
            }
        }


        #region Functions
        /// <summary>
        /// Constructor of ConfigureLoadImuFile
        /// </summary>
        /// <param name="instance">DLSMain Class Reference is equivalent of GNSSSim's DLSMain object</param>
        public ConfigureLoadImuFile(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
            // InitializeVars does not touch the dirty flag, so it is cleared here; a fresh step
            // with no property set makes Commit a no-op that still reports success.
            SetDirtyBits(false);
        }
        /// <summary>
        /// Initializes the member variables of ConfigureLoadImuFile
        /// </summary>
        protected override void InitializeVars()
        {
            m_ImuFile = "";
            m_ObjId = "";
            m_AidingIndex = 0;
        }
        /// <summary>
        /// Sets Dirty bits to corresponding state.
        /// Note: this method will be by this step later only so access specifier internal
        /// </summary>
        /// <param name="DirtyBitState">State to which dirty bit to be set</param>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_ImuFile_IsDirty = DirtyBitState;
        }
        /// <summary>
        /// This Executes LoadImuFile API from GNSS Sim
        /// </summary>
        /// <returns>Returns DLSResultEnum i.e. Success status</returns>
        public override DLSResultEnum Commit()
        {
            GPSSimulator simgenobj;
            DLSResultEnum retvalue = DLSResultEnum.DLS_ERROR;
            try
            {
                // When nothing changed since the last successful load, no simulator call is made
                // and success is returned.
                if (m_ImuFile_IsDirty == true)
                {
                    // The extension is checked again because a dirty flag can be raised through
                    // ObjId or AidingIndex while ImuFile is still the empty initial value.
                    string ImuExt = Path.GetExtension(ImuFile);
                    if (ImuExt == ".imu")
                    {
                        string ImuFileStatus="";
                        DLSMain.InstrumentAPITrace("GNSS Engine Loading IMU File", new object[] { ImuFile, ObjId, AidingIndex });
                        simgenobj = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                        // The query is made with the extension as the file type; the status string
                        // is filled by the simulator and only its containing "yes" is tested.
                        simgenobj.IsFileEnabled(ImuExt, ObjectType.OtBbSimulator, AidingIndex, ref ImuFileStatus); //Previous File Enabled or not
                        if (ImuFileStatus.Contains("yes")) //Disable if it is Enabled
                            simgenobj.EnableFile(Option.OpOff, ImuExt, ObjectType.OtBbSimulator, AidingIndex);
                        simgenobj.LoadImuFile(ImuFile, ObjId, AidingIndex);
                        // The file is left disabled after loading, so enabling it is up to a later
                        // step.
                        simgenobj.EnableFile(Option.OpOff, ImuExt, ObjectType.OtBbSimulator, AidingIndex); //Disable after loading
                        // The dirty flag is cleared only after every simulator call has returned;
                        // any failure leaves it set so the next Commit retries.
                        m_ImuFile_IsDirty = false;
                    }
                    else
                    { throw new DLSException("Please load '.imu' File"); }
                }
                retvalue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception Ex)
            {
                // Every failure, including the extension check above, is rethrown as DLSException
                // with the original as inner exception, so DLS_ERROR is never returned.
                throw new DLSException("GNSS Engine LoadImuFile Failed. Error: " + Ex.Message, Ex);
            }
            return retvalue;
        }
        /// <summary>
        /// IMU file containing external aiding data
        /// Object ID: OSNAV RX sim 1 (1) ---- only one object...Sim unit... RTCM Filter 1 (15) --- RTK Rovering device Simulator 1 (16)
        /// Index of Aiding. Reset(0)/Updata(1) -- if Reset(0), it resets the previous loaded IMU file data
        /// This Executes LoadImuFile API from GNSS Sim
        /// </summary>
        /// <param name="ImuFile">ImuFile Name</param>
        /// <param name="ObjId">Object ID</param>
        /// <param name="AidingIndex">Reset Aiding or Updata</param>
        /// <returns>Returns DLSResultEnum i.e. Success status</returns>
        public DLSResultEnum Commit(string ImuFile, string ObjId, short AidingIndex)
        {
            // Going through the properties applies the extension check and sets the dirty flag, so
            // this overload always attempts a load.
            this.ImuFile = ImuFile;
            this.ObjId = ObjId;
            this.AidingIndex = AidingIndex;
            return Commit();
        }
        #endregion Functions        
    }
}

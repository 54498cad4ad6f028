/*
 * Holds a client MAC address entered in the property grid. On Commit it copies the address into
 * the shared AccessPointSettings for the AIR_CAP3702E_A_K9 model without contacting the device.
 * ErrorDescription and Error report the outcome of the last copy, and other models return
 * DLS_ERROR without changing them.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using DevelopmentLibraryServices;

namespace AccessPointController
{
    #region Configuration class
    /// <summary>
    /// Configuration class for the client MAC step.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(PropertySorter))]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Serializable]
    public class ConfigClientMAC : BaseConfigurationStep
    {
        #region Property Field Variables
        /// <summary>
        /// If Commit runs before the property is assigned, the literal NOT SET is copied into
        /// AccessPointSettings. No format check is made on any value.
        /// </summary>
        private string _clientMAC = "NOT SET";
        private string _errorDescription = "NO ERROR";
        private bool _error;
        #endregion

        #region Properties
        [Category("1. Properties")]
        [Description("Gets or sets the Client MAC address to use.")]
        [PropertyOrder(100)]
        [DisplayName("ClientMAC")]
        public string ClientMAC
        {
            get { return _clientMAC; }
            set { _clientMAC = value; }
        }
        #endregion

        #region Error Control
        [Category("2. Error Info")]
        [Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("Error Description")]
        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        [Category("2. Error Info")]
        [Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error Status")]
        public bool Error
        {
            get { return _error; }
            // Unlike ErrorDescription, Error can be written from outside, so it may disagree with
            // the description until the next commit.
            set { _error = value; }
        }
        #endregion

        #region UnitTestAdapter methods
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigClientMAC()
            : base()
        {
        }

        /// <summary>
        /// Uses the same model dispatch as ConfigAP: only AIR_CAP3702E_A_K9 is handled, and every
        /// other model returns DLS_ERROR.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;

            switch (AccessPointSettings.Model)
            {
                case AccessPointType.AIR_CAP3702E_A_K9:
                    retCode = ProcessCisco3702e();
                    break;
                default:
                    // do nothing
                    break;
            }
            return retCode;
        }

        private DLSResultEnum ProcessCisco3702e()
        {
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;

            try
            {
                // Stores the address in the shared settings only; no device command is sent here.
                AccessPointSettings.ClientMAC = _clientMAC;
                _errorDescription = "NO ERROR";
                _error = false;
                retCode = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // On failure, retCode keeps its initial DLS_ERROR.
                _errorDescription = "EXCEPTION: " + ex.Message;
                _error = true;
            }

            return retCode;
        }
        #endregion
    }
    #endregion
}

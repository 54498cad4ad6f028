/*
 * Holds the connection, login and access-point settings that a user edits through a property grid,
 * and copies them into the static AccessPointSettings when Commit is called. Until Commit runs,
 * edits stay in this object's fields only. Commit reports its outcome both as its return value and
 * through the Error and ErrorDescription properties.
 */
using System;
using DevelopmentLibraryServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace AccessPointController
{
    /// <summary>
    /// Exposed to COM with a dual class interface, and shown in designers with its properties
    /// ordered through the PropertySorter converter.
    /// </summary>
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [TypeConverter(typeof(PropertySorter))]
    public class ConfigInterface : BaseConfigurationStep
    {
        #region Private fields
        /// <summary>
        /// These defaults are what a new instance shows before any edit; the port default of 23
        /// matches the Telnet port described below.
        /// </summary>
        private string _ipaddress = "192.168.0.101";
        private string _subnetMask = "255.255.255.0";
        private string _username = "admin";
        private string _password = "PASSWORD_PLACEHOLDER";
        private int _port = 23;
        private AccessPointType _apModel;
        private string _apName = "3702e";
        /// <summary>
        /// The initial false and "NO ERROR" match the state Commit leaves after a successful run.
        /// </summary>
        private bool _error;
        private string _errorDescription = "NO ERROR";

        #endregion

        #region Public fields

        /// <summary>
        /// The numeric prefixes in the category names make an alphabetical sort of categories come
        /// out in the intended order; PropertyOrder values only order properties within one
        /// category, so they restart at 100 in each.
        /// </summary>
        [Category("1. Connection Details")]
        [Description("IP Address of the Cisco WLAN controller.")]
        [DisplayName("IP Address")]
        [PropertyOrder(100)]
        public string IPAddress
        {
            get { return _ipaddress; }
            set { _ipaddress = value; }
        }

        [Category("1. Connection Details")]
        [Description("Subnet mask of the Cisco WLAN controller.")]
        [DisplayName("Subnet Mask")]
        [PropertyOrder(200)]
        public string SubnetMask
        {
            get { return _subnetMask; }
            set { _subnetMask = value; }
        }

        /// <summary>
        /// Any int is accepted here without a range check.
        /// </summary>
        [Category("1. Connection Details")]
        [Description("Telnet port of the Cisco WLAN controller.")]
        [DisplayName("Port")]
        [PropertyOrder(250)]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        [Category("2. Login Details")]
        [Description("Administrator username for Cisco WLAN controller.")]
        [PropertyOrder(300)]
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        [Category("2. Login Details")]
        [Description("Administrator password for Cisco WLAN controller.")]
        [PropertyOrder(400)]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [Category("3. AP Details")]
        [Description("The model number of the Access Point to use.")]
        [PropertyOrder(100)]
        [DisplayName("AP Model")]
        public AccessPointType Model
        {
            get { return _apModel; }
            set { _apModel = value; }
        }

        [Category("3. AP Details")]
        [Description("The name of the Access Point.")]
        [PropertyOrder(200)]
        [DisplayName("AP Name")]
        public String Name
        {
            get { return _apName; }
            set { _apName = value; }
        }

        /// <summary>
        /// Read-only, so only Commit changes the text.
        /// </summary>
        [Category("4. Error Info")]
        [Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("Error Description")]
        public String ErrorDescription
        {
            get { return _errorDescription; }
        }

        /// <summary>
        /// Unlike ErrorDescription this has a setter, so a caller can change the flag without
        /// touching the description.
        /// </summary>
        [Category("4. Error Info")]
        [Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error Status")]
        public Boolean Error
        {
            get { return _error; }
            set { _error = value; }
        }

        #endregion

        public ConfigInterface()
            : base()
        {

        }

        #region BaseConfiguration Implementation
        public override DLSResultEnum Commit()
        {
            // Starts as FAILURE so that only a full pass through the try block yields SUCCESS.
            DLSResultEnum returnVal = DLSResultEnum.FAILURE;
            try
            {
                // Values are pushed one at a time, so if one assignment throws, the ones before it
                // have already been applied.
                AccessPointSettings.IP = _ipaddress;
                AccessPointSettings.SubnetMask = _subnetMask;

                AccessPointSettings.Port = _port;
                AccessPointSettings.Username = _username;
                AccessPointSettings.Password = _password;
                AccessPointSettings.Model = _apModel;
                AccessPointSettings.Name = _apName;

                // Cleared on success so an error left by an earlier failed Commit does not
                // persist.
                _errorDescription = "NO ERROR";
                _error = false;
                returnVal = DLSResultEnum.SUCCESS;
            }
            catch (Exception e)
            {
                // For example, an exception whose message is "Bad value" produces "EXCEPTION: Bad
                // value".
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
                returnVal = DLSResultEnum.FAILURE;
            }

            return returnVal;
        }

        #endregion
    }
}

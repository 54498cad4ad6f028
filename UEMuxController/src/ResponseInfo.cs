/*
 * Parses the equipment's info reply into manufacturer, model, version and serial number. Extract
 * stores the values in public static fields and returns a new instance whose getters read those
 * statics. Because of this, every instance shows the values of the most recent Extract rather than
 * values of its own.
 */
using System;
using AccessPointController;
using System.Collections.Generic;
using System.Linq;

namespace UEMuxController
{
    #region Classes
    public class ResponseInfo
    {
        #region Fields

        /// <summary>
        /// These fields are shared by all instances and writable from any code; each Extract call
        /// replaces them.
        /// </summary>
        static public string _manufacturer = "";
        static public string _model = "";
        static public string _version = "";
        static public string _serialNumber = "";
        
        #endregion

        #region Properties

        public string Version
        {
            get { return _version; }
        }

        public string Manufacturer
        {
            get { return _manufacturer; }
        }

        public string Model
        {
            get { return _model; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Extracts the equipment information from the lines of an info response.
        /// </summary>
        /// <param name="Data">The lines of the received response.</param>
        /// <returns>A <c>ResponseInfo</c> giving access to the extracted values.</returns>
        public static ResponseInfo Extract(List<string> Data)
        {
            Debug.WriteTrace("ResponseInfo - Extract()");
            
            ResponseInfo RetVal = new ResponseInfo();
            try
            {
                // Exactly four lines are required, and only the third is parsed; for example, a
                // third line of Maker,M1,2.3,0042 yields those four values in order, and any
                // fields after the fourth are ignored.
                if (Data.Count == 4)
                {
                    string[] sendData = new string[] { "," };
                    string[] splitString = Data[2].Split(sendData, StringSplitOptions.None);
                    // A line with fewer than four comma-separated fields raises an index
                    // exception, which the catch logs and rethrows.
                    _manufacturer = splitString[0];
                    _model = splitString[1];
                    _version = splitString[2];
                    _serialNumber = splitString[3];
                }
                else
                {
                    throw new Exception("Error: Unexpected number of parameters");
                }
            }
            catch (Exception ex)
            {
                // Failures, including a wrong line count or a null list, are logged and then
                // rethrown unchanged to the caller.
                Debug.WriteException(ex, "ResponseInfo - Extract()");
                throw;
            }

            return RetVal;
        }

        #endregion
        
    }
    #endregion
}

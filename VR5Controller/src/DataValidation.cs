/*
 * Plain data holders for cable calibration. A point pairs one frequency with loss values for four
 * AP and four UE cables. A set lists such points together with Tx and reference Tx levels per
 * band. The UE variant groups its points under a device's manufacturer, model and MAC address.
 */
using DevelopmentLibraryServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace VR5Controller
{
    public class CalibrationDataPoint
    {
        public double Frequency;
        public double AP_Cable_A;
        public double AP_Cable_B;
        public double AP_Cable_C;
        public double AP_Cable_D;
        public double UE_Cable_1;
        public double UE_Cable_2;
        public double UE_Cable_3;
        public double UE_Cable_4;

        /// <summary>
        /// The empty public constructor lets XmlSerializer, whose namespace is imported here,
        /// create the object before it fills the public fields.
        /// </summary>
        public CalibrationDataPoint()
        {
        }
    }
    public class CalibrationDataPointUE
    {
        public double Frequency;
        public double UE_Cable_1;
        public double UE_Cable_2;
        public double UE_Cable_3;
        public double UE_Cable_4;

        public CalibrationDataPointUE()
        {
        }
    }
    public class CalibrationDataSet
    {
        public List<CalibrationDataPoint> Data = new List<CalibrationDataPoint>();
        /// <summary>
        /// Each band holds a Tx level and a reference Tx level for AP and UE. The defaults are 11
        /// and 23, so the reference is 12 above the Tx level.
        /// </summary>
        public double AP_Tx_Level_Band_A = 11;
        public double AP_Ref_Tx_Level_Band_A = 23;
        public double UE_Tx_Level_Band_A = 11;
        public double UE_Ref_Tx_Level_Band_A = 23;
        public double AP_Tx_Level_Band_B = 11;
        public double AP_Ref_Tx_Level_Band_B = 23;
        public double UE_Tx_Level_Band_B = 11;
        public double UE_Ref_Tx_Level_Band_B = 23;
    }

    public class CalibrationDataUE
    {
        public List<CalibrationDataSetUE> UEs = new List<CalibrationDataSetUE>();
    }
    public class CalibrationDataSetUE
    {
        public List<CalibrationDataPointUE> Data = new List<CalibrationDataPointUE>();
        public string Manufacturer = "";
        public string Model = "";
        public string MacAddress = "";
    }
}

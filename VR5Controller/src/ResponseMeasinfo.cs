/*
 * Parses a measurement response, given as a list of strings, into a power value held in a static
 * field, so every ResponseMeasinfo instance reports the most recently parsed power, which starts
 * at -120.
 */
using System;
using AccessPointController;
using System.Collections.Generic;
using System.Runtime.Remoting;

namespace VR5Controller
{
    public class ResponseMeasinfo
    {
        public static double _power = -120;


        public double MeasPower
        {
            get
            {
                return _power;
            }
        }

        public static ResponseMeasinfo Extract(List<string> Data)
        {
            Debug.WriteTrace("ResponseMeasinfo - Extract()");
            ResponseMeasinfo RMeasinfo = new ResponseMeasinfo();

            try
            {
                // Only a three-element list is parsed, using its middle element; any other count
                // leaves the previous power unchanged.
                if (Data.Count == 3)
                {
                    _power = Convert.ToDouble(Data[1]);
                }

            }
            catch (Exception e)
            {
                Debug.WriteException(e, "ResponseMeasinfo - Extract()");
                throw;
            }

            return RMeasinfo;
        }
    }
}

/*
 * Parses a reply to the ERR? query into an error code and message, with HasError true for any
 * nonzero code. Extract scans the reply lines and uses the first one that parses.
 */
using System;
using AccessPointController;
using System.Collections.Generic;
using System.Globalization;

namespace VR5Controller
{
    /// <summary>
    /// One entry of the emulator's error queue, read by ERR? as a SCPI line such as
    /// -113,"Undefined header" or 0,"No error".
    /// </summary>
    public class ResponseERRORinfo
    {
        public int ErrorCode;
        public string Message = "";

        public bool HasError
        {
            get { return ErrorCode != 0; }
        }

        public static ResponseERRORinfo Extract(List<string> Data)
        {
            Debug.WriteTrace("ResponseERRORinfo - Extract()");

            foreach (string line in Data)
            {
                int comma = line.IndexOf(',');
                int code;
                // comma > 0 skips lines with no comma or a leading comma. For example,
                // -113,"Undefined header" gives code -113 and message Undefined header.
                if (comma > 0 && int.TryParse(line.Substring(0, comma).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                {
                    ResponseERRORinfo info = new ResponseERRORinfo();
                    info.ErrorCode = code;
                    info.Message = line.Substring(comma + 1).Trim().Trim('"');
                    return info;
                }
            }

            // Reached when the list is empty or no line parses.
            throw new Exception("Error: Unexpected ERR? response");
        }
    }
}

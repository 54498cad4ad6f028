/*
 * Plain data holders for PDN test phases: a PDNInfo records one connection's bearer, APN, numeric
 * ID, type and addresses, and a PDNPhase groups these under a RAN type, a verify label and an
 * iteration count.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using DevelopmentLibraryServices;


namespace DLTestCaseSteps.QuerySteps
{
    public class PDNInfo
    {
        public string BearerID = "";
        public string APNName = "";
        public Int64 PDNID = 0;
        public DevelopmentLibraryServices.SS.C2K.VSNCPDetails.PDNTypeEnum PDNType = DevelopmentLibraryServices.SS.C2K.VSNCPDetails.PDNTypeEnum.IPv4;
        public string IPv4Address = "";
        public string IPv6Address = "";

        public PDNInfo()
        {
        }
    }

    public class PDNPhase
    {
        public ENUM_RAN_TYPE RANType = ENUM_RAN_TYPE.LTE;
        public List<PDNInfo> PDNList = null;
        public ENUM_VERIFY_LABLE verifyLabel = ENUM_VERIFY_LABLE.ToVerify;
        public int iteration = 0;

        public PDNPhase(ENUM_RAN_TYPE pRANType)
        {
            this.RANType = pRANType;
            this.PDNList = new List<PDNInfo>();
        }

        /// <summary>
        /// Leaves PDNList null, unlike the RAN-type constructor, so a list must be assigned before
        /// adding entries.
        /// </summary>
        public PDNPhase()
        {
        }
    }
}

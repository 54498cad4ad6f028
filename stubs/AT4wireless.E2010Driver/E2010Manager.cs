// Stand-in for the E2010 unit manager (E2010ManagerClass), reached over .NET remoting: the unit's
// consolidated status and its reboot.
using System;

namespace E2010ManagerClass
{
    public enum iConsolidatedStatus { iConsolidatedStatus_Inactive, iConsolidatedStatus_Booting, iConsolidatedStatus_BIT, iConsolidatedStatus_SYNTHESIZER, iConsolidatedStatus_Pending, iConsolidatedStatus_Idle, iConsolidatedStatus_P_MICRO_ERROR, iConsolidatedStatus_NOLicense }

    public class E2010ManagerClass : MarshalByRefObject
    {
        public iConsolidatedStatus Status = iConsolidatedStatus.iConsolidatedStatus_Idle;
        public int Reboots;
        public iConsolidatedStatus AT4UnitGetStatus() { return Status; }
        public void AT4ReBootLTEUnit() { Reboots++; Status = iConsolidatedStatus.iConsolidatedStatus_Idle; }
    }
}

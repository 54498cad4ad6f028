using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// The RRC state queries (built on RRCStateUpdated, which in validation mode compares the LTE and UMTS cell powers).
    /// </summary>
    public partial class RRC
    {
        private IsRRCStateUpdateCompleted m_IsRRCStateUpdateCompleted;
        public IsRRCStateUpdateCompleted IsRRCStateUpdateCompleted
        {
            get
            {
                if (m_IsRRCStateUpdateCompleted == null)
                    m_IsRRCStateUpdateCompleted = new IsRRCStateUpdateCompleted(eNodeBRef);
                return m_IsRRCStateUpdateCompleted;
            }
        }

        public RRCStateUpdated RRCStateUpdated
        {
            get { return IsRRCStateUpdateCompleted; }
        }

        private GetRRCState m_GetRRCState;
        public GetRRCState GetRRCState
        {
            get
            {
                if (m_GetRRCState == null)
                    m_GetRRCState = new GetRRCState(eNodeBRef);
                return m_GetRRCState;
            }
        }
    }
}

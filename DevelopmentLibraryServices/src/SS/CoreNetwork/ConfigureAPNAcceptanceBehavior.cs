/*
 * Holds an APN acceptance setting and applies it to the network emulator's first PGW when
 * committed. Assigning AcceptBehavior marks it dirty, and Commit writes only while it is dirty.
 * Normal turns blind accept off and BlindAccept turns it on. If no PGW exists, Commit returns
 * success without writing anything.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;


using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
#region CoreNetwork_Fallback_Controls
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureAPNAcceptanceBehavior : BaseConfigurationStep
    {
        /// <summary>
        /// Excluded from serialization; the constructor sets it, and Commit uses it to reach the
        /// emulator.
        /// </summary>
        [NonSerializedAttribute]
        internal CoreNetwork coreNetworkRef = null;

        public enum AcceptBehavior_enum
        {
            AcceptBehavior_Normal = 0,
            AcceptBehavior_BlindAccept = 1,
        }

        private AcceptBehavior_enum m_eAcceptBehavior = AcceptBehavior_enum.AcceptBehavior_Normal;
        /// <summary>
        /// The setter raises this even when the value is unchanged, so any assignment causes a
        /// write on the next Commit.
        /// </summary>
        private bool m_bAcceptBehavior_IsDirty = false;
        public AcceptBehavior_enum AcceptBehavior
        {
            get { return m_eAcceptBehavior; }
            set { m_eAcceptBehavior = value; m_bAcceptBehavior_IsDirty = true; }
        }
        public ConfigureAPNAcceptanceBehavior(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            InitializeVars();
        }
        ~ConfigureAPNAcceptanceBehavior()
        {
            
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_bAcceptBehavior_IsDirty = DirtyBitState;	
        }

        /// <summary>
        /// A new step starts at Normal with the flag clear, so Commit sends nothing until
        /// AcceptBehavior is assigned.
        /// </summary>
        protected override void InitializeVars()
        {
            m_eAcceptBehavior = AcceptBehavior_enum.AcceptBehavior_Normal;
            SetDirtyBits(false);
        }

        public override DLSResultEnum Commit()
        {
            // This lookup runs outside the try, so its failures are not wrapped in DLSException.
            eAirAccessAPI eAAObject = (((Instruments.CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj);

            DLSResultEnum nRes = DLSResultEnum.DLS_ERROR;

            try
            {
                if (m_bAcceptBehavior_IsDirty)
                {
                    // The flag is cleared before the write, so if the write throws, the next
                    // Commit will not try again.
                    m_bAcceptBehavior_IsDirty = false;

                    if (eAAObject.CoreNetwork.PGW.Count < 1)
                        return DLSResultEnum.DLS_SUCCESS;

                    DLSLogging.Trace("eAAObject.CoreNetwork.ConfigureAPNAcceptanceBehavior", m_eAcceptBehavior);
                    if (m_eAcceptBehavior == AcceptBehavior_enum.AcceptBehavior_Normal)
                        eAAObject.CoreNetwork.PGW[0].APNBlindAcceptEnabled = false;
                    else
                        eAAObject.CoreNetwork.PGW[0].APNBlindAcceptEnabled = true;
                }
                nRes = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure in the write is rethrown as a DLSException.
                throw new DLSException(ex);
            }

            return nRes;
        }
    }
#endregion
}

/*
 * Holds a requested call-processing action and, when invoked, starts or stops transmission on the
 * platform selected in the DLSMain reference passed at construction. Setting the property marks
 * the action pending, and Invoke performs a pending START or STOP once and then clears the mark.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace DevelopmentLibraryServices.SS.Common
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Common: BaseActionStep
    {
        public enum CallProcesssingAction
        {
            START,
            STOP,
            DONOTHING,
        };

        /// <summary>
        /// Serialized together with the dirty flag; data saved without this field restores the
        /// enum default START.
        /// </summary>
        [OptionalField]
        private CallProcesssingAction m_CallProcessingAction;
        private bool m_CallProcessingAction_IsDirty;
        internal DLSMain DLSRef;

        

        public Common(DLSMain DlsRef)
        {
            DLSRef = DlsRef;
            // A new step defaults to DONOTHING and is not pending, so Invoke does nothing until
            // the property is assigned.
            m_CallProcessingAction = CallProcesssingAction.DONOTHING;
            m_CallProcessingAction_IsDirty = false;
        }

        [Browsable(true)]
        public CallProcesssingAction CallProcessingAction
        {
            get
            {
                return m_CallProcessingAction;
            }
            set
            {
                m_CallProcessingAction = value;
                // Any assignment, even of the current value, marks the action pending, so the next
                // Invoke repeats the start or stop.
                m_CallProcessingAction_IsDirty = true;
            }
        }



        public override DLSResultEnum Invoke()
        {
            try
            {
                if (m_CallProcessingAction_IsDirty && m_CallProcessingAction == CallProcesssingAction.STOP)
                {
                    DLSRef.SelectedPlaform.StopTransmission();
                    // The flag is cleared only after the platform call returns; if that call
                    // throws, the action stays pending and is tried again on the next Invoke.
                    m_CallProcessingAction_IsDirty = false;
                }

                if (m_CallProcessingAction_IsDirty && m_CallProcessingAction == CallProcesssingAction.START)
                {
                    DLSRef.SelectedPlaform.StartTransmission();
                    m_CallProcessingAction_IsDirty = false;
                }
            }
            catch (Exception)
            {
                return DLSResultEnum.DLS_ERROR;
            }
            
            return DLSResultEnum.DLS_SUCCESS;
        }

    }
}

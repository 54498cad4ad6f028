/*
 * Reads detail fields of one entry in the results queue at m_eAAObj.ResultsQ and returns them to
 * the caller through out and ref parameters. Every method first checks ResultsQ.NumEntries; when
 * it is zero, the method writes an empty-queue line through DLSMain.InstrumentAPITrace and the
 * outputs keep their preset defaults. The overloads without a position read whatever entry the
 * queue currently points at. The position overloads that read call SetCurrentPosition and then the
 * getter inside one lock on m_ResultQ_Lock, and read only if SetCurrentPosition returns true.
 * Library enum values land in local temps and are cast by numeric value to the wrapper enums, and
 * all but the two PDN methods rethrow failures wrapped in DLSException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.Instruments
{
    public partial class CeAirAccess : BaseInstrument
    {
        //Get SceEpsAttachedToPdnDetails with out position specification
        public void GetEPSUEAttachedToPDNDetails(out string PDNType, out string IPv4Address, out string IPv6Address)
        {
            // C# requires every out parameter to be assigned before any return, and these nulls
            // are what the caller receives when the queue is empty. They also make the variables
            // definitely assigned, which the compiler needs before they can be passed by ref to
            // the library below.
            PDNType = null;
            IPv4Address = null;
            IPv6Address = null;

            // With zero entries the library read is skipped and the three outputs stay null. There
            // is no try here, so an exception thrown by ResultsQ reaches the caller unwrapped,
            // unlike the other methods in this class, which rethrow it as DLSException.
            if (this.m_eAAObj.ResultsQ.NumEntries > 0)
            {
                // The trace is written before the call, so it appears even when the call itself
                // throws.
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSUEAttachedToPDNDetails");

                // No position is set, so this reads the queue's current entry, which is wherever
                // the last SetCurrentPosition left it, possibly from a position overload on
                // another thread.
                this.m_eAAObj.ResultsQ.GetEPSUEAttachedToPDNDetails(
                    ref PDNType,
                    ref IPv4Address,
                    ref IPv6Address);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSUEAttachedToPDNDetails");
            }
        }

        //Get SceEpsAttachedToPdnDetails using Result Position as param
        public void GetEPSUEAttachedToPDNDetails(
            UInt32 position,
            out string PDNType,
            out string IPv4Address,
            out string IPv6Address
            )
        {
            // These nulls are returned both when the queue is empty and when SetCurrentPosition
            // rejects the position.
            PDNType = null;
            IPv4Address = null;
            IPv6Address = null;

            // Only the entry count is tested before locking. The position value is not
            // range-checked here and is left to SetCurrentPosition, whose false return skips the
            // read.
            if (this.m_eAAObj.ResultsQ.NumEntries > 0)
            {
                // The requested position is passed as the second trace argument, so the trace
                // records which entry was asked for.
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSUEAttachedToPDNDetails");

                //Enter to Monitor will cause the current thread to wait until the object becomes available 
                //(that is, until no other thread holds a lock on the object).
                lock (m_ResultQ_Lock)
                {
                    bool bSetResultPosition = true;

                    // Setting the position and reading must happen under the same lock. Otherwise
                    // another thread holding m_ResultQ_Lock could move the cursor in between: for
                    // example, this thread sets 3, another sets 5, and this thread would then read
                    // entry 5.
                    bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                    // A false result leaves all three outputs at null, and the caller gets no
                    // separate signal that the position was refused.
                    if (bSetResultPosition)
                        this.m_eAAObj.ResultsQ.GetEPSUEAttachedToPDNDetails(
                            ref PDNType,
                            ref IPv4Address,
                            ref IPv6Address);

                }
                //Calling Exit allows another thread waiting to enter the lock 
                //on the same object to proceed.
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSUEAttachedToPDNDetails");
            }
        }

        //Get eAAEVDOSessionTransferResult
        public void GetEVDOSessionTransferResult(
            out EVDOSessionTransferResultEnum Result,
            out EVDOSessionTransferReasonEnum Reason
            )
        {
            try
            {
                // The library fills its own AA enum types, which cannot be passed by ref into out
                // parameters of the wrapper enum types. Temps of the library type receive the
                // values and are cast afterward. Starting them at 0 satisfies definite assignment
                // for ref.
                AASessionTransferResultEnum result_temp = (AASessionTransferResultEnum)0;
                AASessionTransferReasonEnum reason_temp = (AASessionTransferReasonEnum)0;

                // On zero entries only the trace runs and the temps keep their 0 values, which
                // still flow into the casts below.
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEVDOSessionTransferResult");

                    this.m_eAAObj.ResultsQ.GetEVDOSessionTransferResult(ref result_temp,
                                                                        ref reason_temp);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEVDOSessionTransferResult");

                // The casts map by numeric value, not by member name: a library value of 2 becomes
                // whichever wrapper member has value 2. On an empty queue both outputs are the
                // 0-valued members.
                Result = (EVDOSessionTransferResultEnum)result_temp;
                Reason = (EVDOSessionTransferReasonEnum)reason_temp;
            }
            catch (Exception ex)
            {
                // Any exception in the try, including ones from ResultsQ, is rethrown as a
                // DLSException built from the original. Because this path exits by throwing, the
                // out parameters need no assignment here.
                throw new DLSException(ex);
            }
        }

        //Get eAAEVDOSessionTransferResult
        public void GetEVDOSessionTransferResult(UInt32 position,
                                                 out EVDOSessionTransferResultEnum Result,
                                                 out EVDOSessionTransferReasonEnum Reason
            )
        {
            try
            {
                // The temps are declared outside the lock so their 0 values reach the casts below
                // even when the position is rejected.
                AASessionTransferResultEnum result_temp = (AASessionTransferResultEnum)0;
                AASessionTransferReasonEnum reason_temp = (AASessionTransferReasonEnum)0;

                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEVDOSessionTransferResult");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        // If SetCurrentPosition returns false, the getter is skipped and the temps
                        // stay 0.
                        if (bSetResultPosition)
                            this.m_eAAObj.ResultsQ.GetEVDOSessionTransferResult(ref result_temp,
                                                                                ref reason_temp);

                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEVDOSessionTransferResult");

                // These casts run whether or not the position was accepted. A rejected position
                // therefore yields the same 0-valued members as an empty queue or a genuine zero
                // result.
                Result = (EVDOSessionTransferResultEnum)result_temp;
                Reason = (EVDOSessionTransferReasonEnum)reason_temp;
            }
            catch (Exception ex)
            {
                // Wrapping matches the non-position overload, so callers catch the same exception
                // type from either form.
                throw new DLSException(ex);
            }
        }

        //Get MoIPRegistrationDetails (to support  IMS)
        public void GetMoIPRegistrationDetails(
            out long LifeTime,
            out string HomeIPAddress,
            out string HAIPAddress,
            out string CareOfAddress)
        {
            try
            {
                // LifeTime 0 and three null strings are the empty-queue result. They are assigned
                // inside the try, which is allowed because the catch always throws.
                LifeTime = 0;
                HomeIPAddress = null;
                HAIPAddress = null;
                CareOfAddress = null;

                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetMoIPRegistrationDetails");

                    // All four outputs match the library's parameter types (long and string), so
                    // they are passed by ref directly and need no temps or casts, unlike the
                    // enum-returning methods.
                    this.m_eAAObj.ResultsQ.GetMoIPRegistrationDetails(
                       ref LifeTime,
                       ref HomeIPAddress,
                       ref HAIPAddress,
                       ref CareOfAddress);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetMoIPRegistrationDetails");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //Get MoIPRegistrationDetails with Result position specified (to support  IMS)
        public void GetMoIPRegistrationDetails(
            UInt32 position,
            out long LifeTime,
            out string HomeIPAddress,
            out string HAIPAddress,
            out string CareOfAddress)
        {
            try
            {
                // The same defaults are returned when the queue is empty and when
                // SetCurrentPosition refuses the position.
                LifeTime = 0;
                HomeIPAddress = null;
                HAIPAddress = null;
                CareOfAddress = null;

                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetMoIPRegistrationDetails");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        // The position is applied under the lock, and the getter below runs only
                        // if it is accepted.
                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        if (bSetResultPosition)
                            this.m_eAAObj.ResultsQ.GetMoIPRegistrationDetails(
                                ref LifeTime,
                                ref HomeIPAddress,
                                ref HAIPAddress,
                                ref CareOfAddress);

                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetMoIPRegistrationDetails");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //Get MoDataLinkEstablishedDetails (to support IMS)
        public void GetDataLinkEstablishedDetails(
            out DataCallTypeEnum DataCallType,
            out IPServiceTypeEnum IPServiceType,
            out string MSIPAddress,
            out string PDSNorIWFIPAddress
            )
        {
            try
            {
                // These temp values are what the caller receives, after the casts, when the queue
                // is empty. The library types differ from the wrapper out types, so the enums go
                // through temps, while the two address strings are passed directly.
                AADataCallTypeEnum DataCallTypeTemp = AADataCallTypeEnum.eAADataCallType_Promote;
                AAIPServiceTypeEnum IPServiceTypeTemp = AAIPServiceTypeEnum.eAAIPServiceType_NotApplicable;
                MSIPAddress = null;
                PDSNorIWFIPAddress = null;

                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetDataLinkEstablishedDetails");

                    // All four values are written by the library in one call, so the data-call
                    // type, service type and both addresses describe the same current entry.
                    this.m_eAAObj.ResultsQ.GetDataLinkEstablishedDetails(
                        ref DataCallTypeTemp,
                        ref IPServiceTypeTemp, 
                        ref MSIPAddress,
                        ref PDSNorIWFIPAddress);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetDataLinkEstablishedDetails");

                // The enums are cast by numeric value. With an empty queue, the Promote and
                // NotApplicable temps are converted as they stand.
                DataCallType = (DataCallTypeEnum)DataCallTypeTemp;
                IPServiceType = (IPServiceTypeEnum)IPServiceTypeTemp;
            }
            catch (Exception ex)
            {
                // Failures from the queue or from the casts are rethrown as DLSException.
                throw new DLSException(ex);
            }
        }

        //Get GetDataLinkEstablishedDetails with Result position specified (to support IMS)
        public void GetDataLinkEstablishedDetails(
            UInt32 position,
            out DataCallTypeEnum DataCallType,
            out IPServiceTypeEnum IPServiceType,
            out string MSIPAddress,
            out string PDSNorIWFIPAddress
            )
        {
            try
            {
                // These defaults survive to the casts at the end whenever the position is rejected
                // or the read is skipped.
                AADataCallTypeEnum DataCallTypeTemp = AADataCallTypeEnum.eAADataCallType_Promote;
                AAIPServiceTypeEnum IPServiceTypeTemp = AAIPServiceTypeEnum.eAAIPServiceType_NotApplicable;
                MSIPAddress = null;
                PDSNorIWFIPAddress = null;

                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetDataLinkEstablishedDetails");
                    // The count is read again before locking. If it has fallen to zero since the
                    // outer check, the read is skipped, no empty-queue trace is written, and the
                    // defaults are returned.
                    if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                    {
                            DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                            DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetMoIPRegistrationDetails");

                            //Enter to Monitor will cause the current thread to wait until the object becomes available 
                            //(that is, until no other thread holds a lock on the object).
                            lock (m_ResultQ_Lock)
                            {
                                bool bSetResultPosition = true;

                                // The position set and the getter share one lock hold, so the
                                // entry read is the one requested, as long as other cursor users
                                // also take m_ResultQ_Lock.
                                bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                                // A false result leaves DataCallTypeTemp and IPServiceTypeTemp at
                                // Promote and NotApplicable, which are then cast and returned.
                                if (bSetResultPosition)
                                    this.m_eAAObj.ResultsQ.GetDataLinkEstablishedDetails(
                                        ref DataCallTypeTemp,
                                        ref IPServiceTypeTemp,
                                        ref MSIPAddress,
                                        ref PDSNorIWFIPAddress);

                            }
                            //Calling Exit allows another thread waiting to enter the lock 
                            //on the same object to proceed.
                    }
                    
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetDataLinkEstablishedDetails");

                // The casts run on every non-throwing path, so the caller always gets wrapper enum
                // values, even if no entry was read.
                DataCallType = (DataCallTypeEnum)DataCallTypeTemp;
                IPServiceType = (IPServiceTypeEnum)IPServiceTypeTemp;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultReleaseRRCConnectionRedirect
        public void GetReleaseRRCConnectionRedirectDetails(
            out string Bandclass,
            out int    Channel,
            out HandoverTargetIdEnum TargetId,
            out RedirectCauseEnum    Cause,
            out string TypeOfRAT
            )
        {
            try
            {
                // The out strings and Channel start as null, 0 and null. TargetId and Cause are
                // derived from the two library-typed temps below, because the library and wrapper
                // enum types differ.
                Bandclass = null;
                Channel = 0;
                TypeOfRAT = null;
                eAAHandoverTargetIdEnum TargetId_temp = eAAHandoverTargetIdEnum.eAAHandoverTarget_EUTRA;
                eAARedirectCauseEnum Cause_temp = eAARedirectCauseEnum.eAARedirectCause_redirectedWithoutSecurity;


                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetReleaseRRCConnectionRedirectDetails");
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetReleaseRRCConnectionRedirectDetails");

                // The conversion is numeric: the EUTRA temp becomes the HandoverTargetIdEnum
                // member with the same underlying value, and the same applies to Cause.
                TargetId = (HandoverTargetIdEnum)TargetId_temp;
                Cause = (RedirectCauseEnum)Cause_temp;

            }
            catch (Exception ex)
            {
                // Any exception, including one from the casts, is wrapped in DLSException.
                throw new DLSException(ex);
            }
        }

        //eAAGetResultReleaseRRCConnectionRedirect with param as ResultsQ position
        public void GetReleaseRRCConnectionRedirectDetails(
            UInt32 position,
            out string Bandclass,
            out int Channel,
            out HandoverTargetIdEnum TargetId,
            out RedirectCauseEnum Cause,
            out string TypeOfRAT
            )
        {
            try
            {
                // The defaults match the non-position overload: Bandclass and TypeOfRAT null,
                // Channel 0, and the EUTRA and redirectedWithoutSecurity temps.
                Bandclass = null;
                Channel = 0;
                TypeOfRAT = null;
                eAAHandoverTargetIdEnum TargetId_temp = eAAHandoverTargetIdEnum.eAAHandoverTarget_EUTRA;
                eAARedirectCauseEnum Cause_temp = eAARedirectCauseEnum.eAARedirectCause_redirectedWithoutSecurity;

                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetReleaseRRCConnectionRedirectDetails");
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetReleaseRRCConnectionRedirectDetails");

                // TargetId and Cause are produced by casting the temps by numeric value, as in the
                // overload above.
                TargetId = (HandoverTargetIdEnum)TargetId_temp;
                Cause = (RedirectCauseEnum)Cause_temp;

            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultSIPMessageDetails
        public void GetSIPMessageDetails(
            ref int length,
            ref char[] msgContent)
        {
            try
            {
                // The library signature requires a direction argument, so a local is supplied and
                // its value is discarded after the call. Use the direction-returning overload to
                // receive it.
                int direction = 0;
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetSIPMessageDetails");

                    // length and msgContent are ref, so the caller's values go in and the library
                    // may replace them. On an empty queue they come back exactly as the caller
                    // passed them.
                    this.m_eAAObj.ResultsQ.GetSIPMessageDetails(
                       ref length,
                       ref direction,
                       ref msgContent);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetSIPMessageDetails");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultSIPMessageDetails with Result position as a param
        public void GetSIPMessageDetails(
            UInt32 position,
            ref int length,
            ref char[] msgContent)
        {
            try
            {
                // The local direction fills the library's three-argument form and is not returned
                // to the caller.
                int direction = 0;
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetSIPMessageDetails");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        // Moving the cursor and reading the SIP message under the same lock keeps
                        // length and msgContent from coming from a different entry than the
                        // requested position.
                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        // If the position is refused, length and msgContent keep the caller's
                        // original values, the same outcome as an empty queue.
                        if (bSetResultPosition)
                            this.m_eAAObj.ResultsQ.GetSIPMessageDetails(
                               ref length,
                               ref direction,
                               ref msgContent);
                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetSIPMessageDetails");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultSIPMessageDetails which also provides Direction
        public void GetSIPMessageDetails(
            ref int length,
            ref int direction,
            ref char[] msgContent)
        {
            try
            {
                // This overload passes the caller's direction straight through by ref, so it is
                // filled along with length and msgContent. On an empty queue all three are left
                // untouched.
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetSIPMessageDetails");

                    this.m_eAAObj.ResultsQ.GetSIPMessageDetails(
                                      ref length,
                                      ref direction,
                                      ref msgContent);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetSIPMessageDetails");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultSIPMessageDetails which also provides additional information
        public void GetSIPMessageDetails(
            ref int length,
            ref int direction,
            ref char[] msgContent,
            ref string TimeStamp,
            ref int InstanceID,
            ref int ServerNum)
        {
            try
            {
                // The six-argument library form adds TimeStamp, InstanceID and ServerNum to the
                // basic fields. The caller's variables are passed through by ref unchanged when
                // the queue is empty.
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetSIPMessageDetails");

                    // No position is set first, so this reads the current entry, the same one the
                    // other non-position SIP overloads would read at that moment.
                    this.m_eAAObj.ResultsQ.GetSIPMessageDetails(
                                        ref length,
                                        ref direction,
                                        ref msgContent,
                                        ref TimeStamp,
                                        ref InstanceID,
                                        ref ServerNum);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetSIPMessageDetails");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }


        //eAAGetResultSIPMessageDetails which also provides Direction, with Result position as a param
        public void GetSIPMessageDetails(
           UInt32 position,
           ref int length,
           ref int direction,
           ref char[] msgContent)
        {
            try
            {
                // This combines a positioned read with the direction output. The empty check
                // happens before the lock is taken.
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetSIPMessageDetails");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        // The cursor move and the three-field read below run inside the same lock
                        // hold.
                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        // A refused position leaves length, direction and msgContent as the caller
                        // supplied them.
                        if (bSetResultPosition)
                            this.m_eAAObj.ResultsQ.GetSIPMessageDetails(
                                      ref length,
                                      ref direction,
                                      ref msgContent);
                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetSIPMessageDetails");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultSIPMessageDetails with Result position as an additional param
        public void GetSIPMessageDetails(
            UInt32 position,
            ref int length,
            ref int direction,
            ref char[] msgContent,
            ref string TimeStamp,
            ref int InstanceID,
            ref int ServerNum,
            ref string TransportType,
            ref string SIPServerAddr, 
            ref string SIPClientAddr, 
            ref string ServerPort, 
            ref string ClientPort)
        {
            try
            {
                // With zero entries only the empty-queue trace is written, and every ref argument
                // keeps the caller's value.
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetSIPMessageDetails");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetSIPMessageDetails");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultMeasurementReportDetails
        public void GetMeasurementReportDetails(
            out RadioTechnologyEnum RadioTechnology,
            out int MeasId,
            out TriggerTypeEnum TriggerType,
            out int ServRSRP,
            out int ServRSRQ,
            out int NumNeighbor,
            out int[] PhyCellIds)
        {
            // The out defaults are assigned before the try, so they are set on every path.
            // PhyCellIds starts as a new 32-element array, which C# fills with zeros, and is
            // passed by ref so the library can fill or replace it.
            RadioTechnology = RadioTechnologyEnum.eAARadioTechnology_eutra;
            MeasId = 0;
            TriggerType = TriggerTypeEnum.eAATriggerTypeEUTRA_EventA2;
            ServRSRP = 0;
            ServRSRQ = 0;
            NumNeighbor = 0;
            PhyCellIds = new int[32];

            // The temps start at eutra and EventA3, while the TriggerType output starts at
            // EventA2. With an empty queue the caller gets EventA2. With entries present, the
            // output comes from the temp after the library call.
            eAARadioTechnologyEnum RadioTechnology_Temp = eAARadioTechnologyEnum.eAARadioTechnology_eutra;
            eAATriggerTypeEnum TriggerType_Temp = eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA3;

            try
            {
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetMeasurementReportDetails");

                    // MeasId, ServRSRP, ServRSRQ and NumNeighbor are plain ints, so they go to the
                    // library directly. Only the two enum values need temps.
                    this.m_eAAObj.ResultsQ.GetMeasurementReportDetails(
                        ref RadioTechnology_Temp,
                        ref MeasId,
                        ref TriggerType_Temp,
                        ref ServRSRP,
                        ref ServRSRQ,
                        ref NumNeighbor,
                        ref PhyCellIds);

                    // If the library hands back null, the array is replaced with 32 zeros. On a
                    // normal return callers get a non-null array, of length 32 unless the library
                    // supplied a different array.
                    if (PhyCellIds == null)
                    {
                        DLSMain.InstrumentAPITrace("Setting PhyCellIds to Zeroes instead of null");
                        PhyCellIds = new int[32];
                        for (int i = 0; i < 32; i++)
		                {
                            PhyCellIds[i] = 0;	 
		                }
                        
                    }

                    // The casts are inside the non-empty branch. The else branch leaves the eutra
                    // and EventA2 defaults set at the top.
                    RadioTechnology = (RadioTechnologyEnum)RadioTechnology_Temp;
                    TriggerType = (TriggerTypeEnum)TriggerType_Temp;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetMeasurementReportDetails");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the library call or the array handling are rethrown wrapped in
                // DLSException. The preset out values are not seen by the caller on this path.
                throw new DLSException(ex);
            }
        }

        //eAAGetResultMeasurementReportDetails with Result position as parameter
        public void GetMeasurementReportDetails(
            UInt32 position,
            out RadioTechnologyEnum RadioTechnology,
            out int MeasId,
            out TriggerTypeEnum TriggerType,
            out int ServRSRP,
            out int ServRSRQ,
            out int NumNeighbor,
            out int[] PhyCellIds)
        {
            // This uses the same defaults as the non-position overload, including the 32-element
            // zero array that stays in place if the position is refused.
            RadioTechnology = RadioTechnologyEnum.eAARadioTechnology_eutra;
            MeasId = 0;
            TriggerType = TriggerTypeEnum.eAATriggerTypeEUTRA_EventA2;
            ServRSRP = 0;
            ServRSRQ = 0;
            NumNeighbor = 0;
            PhyCellIds = new int[32];

            eAARadioTechnologyEnum RadioTechnology_Temp = eAARadioTechnologyEnum.eAARadioTechnology_eutra;
            eAATriggerTypeEnum TriggerType_Temp = eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA3;

            try
            {
                // When the count is zero, none of the lock, cursor move or null check runs, and
                // the top-of-method defaults are returned.
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetMeasurementReportDetails");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        // The position is applied under m_ResultQ_Lock so that no other position
                        // overload can move the cursor before the measurement getter runs.
                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        // On a refused position the getter is skipped, and PhyCellIds is still the
                        // zero array created above, not null.
                        if (bSetResultPosition)
                            this.m_eAAObj.ResultsQ.GetMeasurementReportDetails(
                                ref RadioTechnology_Temp,
                                ref MeasId,
                                ref TriggerType_Temp,
                                ref ServRSRP,
                                ref ServRSRQ,
                                ref NumNeighbor,
                                ref PhyCellIds);

                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.

                    if (PhyCellIds == null)
                    {
                        DLSMain.InstrumentAPITrace("Setting PhyCellIds to Zeroes instead of null");
                        // The null check runs after the lock is released. It only replaces the
                        // local reference and does not touch the queue.
                        PhyCellIds = new int[32];
                        for (int i = 0; i < 32; i++)
                        {
                            PhyCellIds[i] = 0;
                        }

                    }

                    // These casts run even when the position was refused. The caller then gets
                    // eutra and EventA3 from the temps, not the EventA2 default set at the top.
                    RadioTechnology = (RadioTechnologyEnum)RadioTechnology_Temp;
                    TriggerType = (TriggerTypeEnum)TriggerType_Temp;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetMeasurementReportDetails");
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultUTRAMeasurementReportDetails
        public void GetUTRAMeasurementReportDetails(
            out int[] RSCP, 
            out int[] EcN0,
            out bool CGIInfoAvailable
            )
        {
            // Unlike GetMeasurementReportDetails, nothing here substitutes an empty array. RSCP
            // and EcN0 are returned as null when the queue is empty, so callers must check for
            // null before indexing.
            RSCP = null;
            EcN0 = null;
            CGIInfoAvailable = false;

            try
            {
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {

                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetUTRAMeasurementReportDetails");

                    // Both arrays are passed by ref, so their length and contents are whatever the
                    // library supplies. The code does not check that RSCP and EcN0 have the same
                    // length.
                    this.m_eAAObj.ResultsQ.GetUTRAMeasurementReportDetails(
                        ref RSCP,
                        ref EcN0,
                        ref CGIInfoAvailable);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetUTRAMeasurementReportDetails");
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultUTRAMeasurementReportDetails with Result position as parameter
        public void GetUTRAMeasurementReportDetails(
            UInt32 position,
            out int[] RSCP,
            out int[] EcN0,
            out bool CGIInfoAvailable
            )
        {
            // The null arrays and false CGIInfoAvailable are also what a refused position returns.
            RSCP = null;
            EcN0 = null;
            CGIInfoAvailable = false;

            try
            {
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetUTRAMeasurementReportDetails");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        // The cursor move and the read below share one lock hold, so the three
                        // outputs come from the requested entry.
                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        if (bSetResultPosition)
                            this.m_eAAObj.ResultsQ.GetUTRAMeasurementReportDetails(
                               ref RSCP,
                               ref EcN0,
                               ref CGIInfoAvailable);
                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetUTRAMeasurementReportDetails");
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultEUTRAMeasurementReportDetail
        public void GetEUTRAMeasurementReportDetails(
            out int[] RSRP,
            out int[] RSRQ,
            out bool CGIInfoAvailable
            )
        {
            // These are the EUTRA counterparts of the UTRA defaults: the arrays stay null unless
            // the library call fills them.
            RSRP = null;
            RSRQ = null;
            CGIInfoAvailable = false;

            try
            {
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {

                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEUTRAMeasurementReportDetails");

                    // RSRP and RSRQ arrive by ref from the library. The caller should check for
                    // null, because an empty queue leaves them null.
                    this.m_eAAObj.ResultsQ.GetEUTRAMeasurementReportDetails(
                       ref RSRP,
                       ref RSRQ,
                       ref CGIInfoAvailable);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEUTRAMeasurementReportDetails");
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultEUTRAMeasurementReportDetail with Result position as parameter
        public void GetEUTRAMeasurementReportDetails(
            UInt32 position,
            out int[] RSRP,
            out int[] RSRQ,
            out bool CGIInfoAvailable
            )
        {
            // A refused position or an empty queue returns these null arrays and false.
            RSRP = null;
            RSRQ = null;
            CGIInfoAvailable = false;

            try
            {
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEUTRAMeasurementReportDetails");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        // The position is set under m_ResultQ_Lock, and the getter below runs only
                        // if SetCurrentPosition returns true.
                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        if (bSetResultPosition)
                            this.m_eAAObj.ResultsQ.GetEUTRAMeasurementReportDetails(
                               ref RSRP,
                               ref RSRQ,
                               ref CGIInfoAvailable);
                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEUTRAMeasurementReportDetails");
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultHandoverCommandInitiated
        public void GetResultHandoverCommandInitiatedDetails(
            out HandoverTargetIdEnum SourceCell,
            out HandoverTargetIdEnum TargetCell,
            out string Status,
            out HandoverTypeEnum HoType)
        {
            // The outputs are preset to NotApplicable for both cells and LTEtoLTE for the type,
            // and are returned as set here.
            SourceCell = HandoverTargetIdEnum.eAAHandoverTarget_NotApplicable;
            TargetCell = HandoverTargetIdEnum.eAAHandoverTarget_NotApplicable;
            Status = "";
            HoType = HandoverTypeEnum.eAAHandoverType_LTEtoLTE;


            try
            {
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetResultHandoverCommandInitiatedDetails");
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetResultHandoverCommandInitiatedDetails");
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        //eAAGetResultHandoverCommandInitiated with Result position as parameter
        public void GetResultHandoverCommandInitiatedDetails(
            UInt32 position,
            out HandoverTargetIdEnum SourceCell,
            out HandoverTargetIdEnum TargetCell,
            out string Status,
            out HandoverTypeEnum HoType
            )
        {
            // These defaults reach the caller whenever the queue is empty or the position is
            // refused, because the outputs are only reassigned in the success branch below.
            SourceCell = HandoverTargetIdEnum.eAAHandoverTarget_NotApplicable;
            TargetCell = HandoverTargetIdEnum.eAAHandoverTarget_NotApplicable;
            HoType = HandoverTypeEnum.eAAHandoverType_LTEtoLTE;
            Status = "";

            // The temps receive the library's values. They are converted into the outputs only
            // after a successful position set, so their starting values reach the caller only if
            // the library leaves them unchanged.
            eAAHandoverTargetIdEnum SourceCell_Temp = (eAAHandoverTargetIdEnum)99;
            eAAHandoverTargetIdEnum TargetCell_Temp = (eAAHandoverTargetIdEnum)99;
            eAAHandoverTypeEnum HoType_Temp = eAAHandoverTypeEnum.eAAHandoverType_Unknown;

            try
            {
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetResultHandoverCommandInitiatedDetails");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        // Unlike the other position overloads, the conversion to wrapper enums
                        // happens inside the success branch and still under the lock. A refused
                        // position keeps the NotApplicable and LTEtoLTE defaults rather than
                        // casting the temps.
                        if (bSetResultPosition)
                        {
                            // Status is a string, so it is passed straight through by ref. The
                            // three enums go through library-typed temps.
                            this.m_eAAObj.ResultsQ.GetResultHandoverCommandInitiatedDetails(
                                ref SourceCell_Temp,
                                ref TargetCell_Temp,
                                ref Status,
                                ref HoType_Temp);

                            // The casts map by numeric value: each library member becomes the
                            // wrapper member with the same underlying number.
                            SourceCell = (HandoverTargetIdEnum)SourceCell_Temp;
                            TargetCell = (HandoverTargetIdEnum)TargetCell_Temp;
                            HoType = (HandoverTypeEnum)HoType_Temp;
                        }

                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEUTRAMeasurementReportDetails");
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }


        //Get the CGI info for the given PN
        //Will only work after MeasureReport has been received as reported by 'IsUESendMeasurementReportValueValid'
        public void GetCDMAMeasurementReportCGIInfo(ref int PhysicalCellID, ref string CGI)
        {
            try
            {
                // Nothing here checks that a measurement report has arrived; only NumEntries > 0
                // is tested, so the caller must meet that precondition first.
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetCDMAMeasurementReportCGIInfo");

                    // PhysicalCellID and CGI are ref, so the caller's values are passed in and may
                    // be overwritten. On an empty queue they return unchanged.
                    this.m_eAAObj.ResultsQ.GetCDMAMeasurementReportCGIInfo(ref PhysicalCellID, ref CGI);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetCDMAMeasurementReportCGIInfo");


            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }


        //Get the CGI info for the given PN
        //Will only work after MeasureReport has been received as reported by 'IsUESendMeasurementReportValueValid'
        public void GetCDMAMeasurementReportCGIInfo(UInt32 position, ref int PhysicalCellID, ref string CGI)
        {
            try
            {
                // The entry count is tested outside the lock. The position itself is validated
                // only by the SetCurrentPosition result below.
                if (this.m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetCDMAMeasurementReportCGIInfo");

                    //Enter to Monitor will cause the current thread to wait until the object becomes available 
                    //(that is, until no other thread holds a lock on the object).
                    lock (m_ResultQ_Lock)
                    {
                        bool bSetResultPosition = true;

                        // The cursor move and the CGI read share one lock hold, so the returned
                        // cell ID and CGI belong to the requested entry.
                        bSetResultPosition = this.m_eAAObj.ResultsQ.SetCurrentPosition(position);

                        // If SetCurrentPosition returns false, PhysicalCellID and CGI keep the
                        // caller's original values.
                        if (bSetResultPosition)
                            this.m_eAAObj.ResultsQ.GetCDMAMeasurementReportCGIInfo(ref PhysicalCellID, ref CGI);
                    }
                    //Calling Exit allows another thread waiting to enter the lock 
                    //on the same object to proceed.
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetCDMAMeasurementReportCGIInfo");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
    }
}

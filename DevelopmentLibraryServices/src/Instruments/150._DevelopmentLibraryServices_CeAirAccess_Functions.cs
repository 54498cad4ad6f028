/*
 * Wraps the instrument's result queue, m_eAAObj.ResultsQ, in methods that move its cursor and copy
 * the fields of one queued result into out parameters. Each reader first seeds its outputs with
 * defaults such as null, -1 or 0, then checks NumEntries; on an empty queue it only writes a trace
 * line, so the caller gets the defaults rather than an exception. Overloads that take a position
 * call SetCurrentPosition and then the reader inside a lock on m_ResultQ_Lock, so the cursor move
 * and the read happen as one step relative to other code holding that lock. Overloads without a
 * position read wherever the cursor already sits. FindLastResultFromQ and FindPreviousResultFromQ
 * produce positions that can be passed to the position overloads, and library enums are turned
 * into this wrapper's enums by numeric cast.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using System.Windows.Forms;

using Miroria.AirAccessLib30;
using eAirAccess.API;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// Airaccess class - Provides functions interfacing to Airaccess API
    /// </summary>
    public partial class CeAirAccess : BaseInstrument
    {
        #region Public_Methods_User_Visible

        /// <summary>Find and position cursor at previous result</summary>
        /// <param name="resultEnum">Enum [in] test results</param>
        /// <param name="position">Position to be saved after the operation</param>
        /// <returns>Success/Failure</returns>
        public bool FindPreviousResultFromQ(eAAResultEnum resultEnum, ref uint position)
        {
            bool functionPassed = false;

            // Both traces are written before the lock is taken, so they record the request even
            // when the position later proves invalid or nothing earlier is found.
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindPrevious", resultEnum);

            // Set, search and read-back touch the shared queue cursor in three calls; holding
            // m_ResultQ_Lock across them stops another locked caller from moving the cursor
            // between them, which would make the returned position belong to someone else's
            // search.
            lock (m_ResultQ_Lock)
            {
                // position is both input and output: it first places the cursor where the caller's
                // last known result sits, so the backward search starts from there rather than
                // from wherever the cursor was left.
                functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                // A failed SetCurrentPosition returns false at once; leaving via return still
                // releases the lock, but skips the final trace, and position keeps the caller's
                // value.
                if (functionPassed)
                    functionPassed = m_eAAObj.ResultsQ.FindPrevious(resultEnum);
                else
                    return false;

                // When FindPrevious finds an earlier entry of resultEnum, position is overwritten
                // with that entry's position; for example a call with 7 where the nearest earlier
                // matching entry is at 3 returns true with position 3. When nothing is found,
                // position stays 7 and false is returned.
                if (functionPassed)
                    functionPassed = m_eAAObj.ResultsQ.GetCurrentPosition(ref position);
            }
            // Logged after the lock is released, so it shows the value handed back, which is
            // unchanged from the input when the search failed.
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetCurrentPosition", position);
            return functionPassed;
        }

        /// <summary>Go to the last result</summary>
        /// <param name="resultEnum">Enum [in] test results</param>
        /// <param name="position">Position to be saved after the operation</param>
        /// <returns>Success/Failure</returns>
        public bool FindLastResultFromQ(eAAResultEnum resultEnum, out uint position)
        {
            bool functionPassed = false;
            // position starts at 0 so the out parameter is always assigned; when FindLast fails it
            // stays 0, so callers must rely on the return value, not the position, to know whether
            // an entry was found.
            position = 0;

            DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindLast", resultEnum);

            // FindLast moves the cursor and GetCurrentPosition reads it back; the lock keeps
            // another locked caller from moving the cursor between the two.
            lock (m_ResultQ_Lock)
            {
                // Searches for the last entry of the given result type; the resulting position can
                // be used as a starting point for FindPreviousResultFromQ to walk backwards
                // through earlier entries.
                functionPassed = m_eAAObj.ResultsQ.FindLast(resultEnum);
                if (functionPassed)
                    functionPassed = m_eAAObj.ResultsQ.GetCurrentPosition(ref position);
            }
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetCurrentPosition", position);
            return functionPassed;
        }


        /// <summary>Get test result at the cursor position</summary>
        /// <param name="resultEnum">Enum [in] test results</param>
        /// <param name="position">Position of result to be retrieved</param>
        /// <param name="timeStamp">Time stamp</param>
        /// <param name="description">Description</param>
        /// <param name="passed">Success/Failure/Inconclusive</param>
        public void GetTestResultFromQ(
            eAAResultEnum resultEnum,
            uint position,
            out string timeStamp,
            out string description,
            out bool passed)
        {
            // Defaults are what the caller receives when the queue is empty or the position cannot
            // be set; a passed value of false alone does not show that a result was read, while a
            // null timeStamp does indicate nothing was filled in here.
            timeStamp = null;
            description = null;
            passed = false;

            // The entry count is read before the lock; on an empty queue no position is set and no
            // lock is taken.
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult", resultEnum.ToString());

                bool functionPassed;
                // Setting the position and reading the result must not be split by another locked
                // caller, or the fields could come from a different entry than position.
                lock (m_ResultQ_Lock)
                {
                    functionPassed = true;
                    // If SetCurrentPosition fails the outputs keep their defaults; the method
                    // returns void, so the failure shows only as unchanged outputs.
                    functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    if (functionPassed)
                        m_eAAObj.ResultsQ.GetTestResult(resultEnum, ref timeStamp, ref description, ref passed);
                }
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetTestResult");
            }
        }

        /// <summary>Get eAAResultEnum.eAA_LTE_LTERedirectionResultDetails</summary>
        /// <param name="iSrcCell">Source Cell [out]</param>
        /// <param name="iTarCell">Target Cell [out]</param>
        /// <param name="Status">Success/Failure [out]</param>
        public void GetLTELTERedirectionResultDetails(
            out int iSrcCell,
            out int iTarCell,
            out bool Status,
            out int iEarfcn)
        {
            // -1 is the sentinel for every integer output and false for Status, so a caller can
            // see that nothing was read when the queue is empty.
            iSrcCell = -1;
            iTarCell = -1;
            Status = false;
            iEarfcn = -1;

            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetLTELTERedirectionResultDetails");
                // No position is set here, so this reads the entry the queue cursor currently
                // points at, as left by earlier calls such as FindLastResultFromQ.
                m_eAAObj.ResultsQ.GetLTELTERedirectionResultDetails(
                    ref iSrcCell, ref iTarCell, ref Status, ref iEarfcn);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not Get LTELTERedirectionResultDetails");
            }
        }

        /// <summary>Get eAAResultEnum.eAA_LTE_LTERedirectionResultDetails</summary>
        ///  <param name="position">Position of result to be retrieved</param>
        /// <param name="iSrcCell">Source Cell [out]</param>
        /// <param name="iTarCell">Target Cell [out]</param>
        /// <param name="Status">Success/Failure [out]</param>
        public void GetLTELTERedirectionResultDetails(uint position,
            out int iSrcCell,
            out int iTarCell,
            out bool Status,
            out int iEarfcn)
        {
            // Same -1 and false sentinels as the cursor-based overload; they stay in place when
            // the queue is empty or the position is rejected.
            iSrcCell = -1;
            iTarCell = -1;
            Status = false;
            iEarfcn = -1;

            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetLTELTERedirectionResultDetails");
                bool functionPassed;
                // The lock makes the position move and the redirection read one step with respect
                // to other callers that also lock m_ResultQ_Lock.
                lock (m_ResultQ_Lock)
                {
                    functionPassed = true;
                    // Only a successful SetCurrentPosition leads to a read; otherwise all four
                    // outputs keep their sentinels.
                    functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    if (functionPassed)
                        m_eAAObj.ResultsQ.GetLTELTERedirectionResultDetails(
                        ref iSrcCell, ref iTarCell, ref Status, ref iEarfcn);
                }
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not Get LTELTERedirectionResultDetails");
            }
        }

        /// <summary>Get eAAResultEnum.eAA_WiMAX_ServiceRequestDetails</summary>
        /// <param name="timeFromLS">Time from Link Setup [out]</param>
        public void GetServiceRequestDetails(out double timeFromLS)
        {
            timeFromLS = 0;

            // Any exception from reading NumEntries or from the details call is caught below, so
            // this method never throws and timeFromLS stays 0 on failure.
            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetServiceRequestDetails");
                    // Reads from the current cursor entry, because no position is set in this
                    // method.
                    m_eAAObj.ResultsQ.GetServiceRequestDetails(ref timeFromLS);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetServiceRequestDetails");
            }
            catch (Exception)
            {
                // The exception is discarded and the same text as the empty-queue case is traced,
                // so the log alone does not distinguish a thrown error from an empty queue.
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetServiceRequestDetails");
            }
        }

        /// <summary>Get eAAResultEnum.eAAResult_LTE_SolicitedUEContextEstablishedDetails</summary>
        /// <param name="timeFromLS">Time from Link Setup [out]</param>
        public void GetS1UEContextEstablishedDetails(out double timeFromLS)
        {
            timeFromLS = 0;

            // As with GetServiceRequestDetails, all exceptions are absorbed here and timeFromLS
            // stays 0 when anything fails.
            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetS1UEContextEstablishedDetails");
                    // Reads whatever entry the cursor points at; callers position the cursor first
                    // if a specific entry is wanted.
                    m_eAAObj.ResultsQ.GetS1UEContextEstablishedDetails(ref timeFromLS);
                }
                else
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetS1UEContextEstablishedDetails");
            }
            catch (Exception)
            {
                // The caught exception is not logged; only the empty-queue message is traced for
                // it.
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetS1UEContextEstablishedDetails");
            }
        }

        /// <summary>Get EPS Authentication details</summary>
        /// <param name="FailureTypeStr">EPS Authentication Failure value string [out]</param>
        /// <param name="FailureReason">Authentication failure reason</param>
        public void GetAuthResultDetailsFromQ(out string FailureTypeStr, out AuthenticationFailureEnum FailureReason)
        {
            // The literal 0 converts implicitly to any enum in C#, so the library enum starts at
            // its zero value even if no member is named for it.
            eAAEPSAuthenticationFailureEnum failureReason = 0;
            FailureTypeStr = null;       
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSAuthenticationDetails");
                // The library fills both the text form of the failure and the enum reason from the
                // current cursor entry.
                m_eAAObj.ResultsQ.GetEPSAuthenticationDetails(ref FailureTypeStr, ref failureReason);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSAuthenticationDetails");
            }
            // A numeric cast between enums, so AuthenticationFailureEnum must keep the same
            // underlying numbers as the library enum; on an empty queue the caller gets the
            // wrapper's value 0.
            FailureReason = (AuthenticationFailureEnum)failureReason;
        }

        /// <summary>Get EPS Authentication details</summary>
        /// <param name="position">Cursor position of desired result in QS</param>
        /// <param name="FailureTypeStr">EPS Authentication Failure value string [out]</param>
        /// <param name="FailureReason">Authentication failure reason</param>
        public void GetAuthResultDetailsFromQ(uint position, out string FailureTypeStr, out AuthenticationFailureEnum FailureReason)
        {
            // Seeded with 0, which is also what FailureReason becomes when the queue is empty or
            // the position is rejected.
            eAAEPSAuthenticationFailureEnum failureReason = 0;
            FailureTypeStr = null;
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSAuthenticationDetails");
                bool functionPassed;
                // Holding the lock across SetCurrentPosition and the read keeps both on the same
                // queue entry.
                lock (m_ResultQ_Lock)
                {
                    functionPassed = true;
                    // If the position cannot be set, FailureTypeStr stays null and FailureReason
                    // becomes value 0 of the wrapper enum.
                    functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    if (functionPassed)
                        m_eAAObj.ResultsQ.GetEPSAuthenticationDetails(ref FailureTypeStr, ref failureReason);
                }
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSAuthenticationDetails");
            }
            // Numeric cast; the two enums must share underlying values for the result to mean the
            // same thing.
            FailureReason = (AuthenticationFailureEnum)failureReason;
        }

        /// <summary>Get Attach (leg 2 of attach) details</summary>
        /// <param name="PDNType">PDN Type</param>
        /// <param name="IPAddress">UE PDN IP Address</param>
        /// <param name="InterfaceID">PDN IPv6 Address</param>
        /// <param name="AttachType">Attach type</param>
        /// <param name="RequestType">PDN connection request type</param>        
        public void GetAttachResultDetailsFromQ(out string PDNType, out string IPAddress, out string InterfaceID,
            out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType)
        {
            PDNType = null;
            IPAddress = null;
            InterfaceID = null;
            // These Undefined values are only placeholders to satisfy the out rules; the casts at
            // the end of the method overwrite both.
            AttachType = AttachTypeEnum.eAAEPSAttachType_Undefined;
            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
            // The library call used below takes seven ref arguments, so these locals receive the
            // APN names, which this five-output overload then drops.
            string dummyAPNRequested=null;
            string dummyAPNAssigned=null;

            // Enum.Parse accepts a numeric string and returns that number as the enum value even
            // when no member has it, so both locals start at -1.
            eAAEPSAttachTypeEnum attachType = (eAAEPSAttachTypeEnum)Enum.Parse(typeof(eAAEPSAttachTypeEnum), "-1");
            eAAPDNConnectionRequestTypeEnum pdnconnreq = (eAAPDNConnectionRequestTypeEnum)Enum.Parse(typeof(eAAPDNConnectionRequestTypeEnum), "-1");

            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSAttachDetails(5 Param overload)");
                // Reads from the current cursor entry; the two APN strings end up in locals that
                // are never returned.
                m_eAAObj.ResultsQ.GetEPSAttachDetails(
                            ref PDNType, ref IPAddress, ref InterfaceID, ref attachType, ref pdnconnreq, ref dummyAPNRequested, ref dummyAPNAssigned);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSAttachDetails");
            }
            // Because the locals start at -1, an empty queue leaves AttachType and RequestType as
            // the wrapper enums' value -1, replacing the Undefined values assigned earlier; when
            // the library fills them, the numeric cast requires matching underlying values.
            AttachType = (AttachTypeEnum)attachType;
            RequestType = (PDNConnRequestTypeEnum)pdnconnreq;
        }

        /// <summary>Get Attach (leg 2 of attach) details</summary>
        /// <param name="position">Position of desired result in QS</param>
        /// <param name="PDNType">PDN Type</param>
        /// <param name="IPAddress">UE PDN IP Address</param>
        /// <param name="InterfaceID">PDN IPv6 Address</param>        
        /// <param name="AttachType">Attach type</param>
        /// <param name="RequestType">PDN connection request type</param>
        public void GetAttachResultDetailsFromQ(uint position, out string PDNType, out string IPAddress, out string InterfaceID,
            out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType)
        {
            PDNType = null;
            IPAddress = null;
            InterfaceID = null;
            AttachType = AttachTypeEnum.eAAEPSAttachType_Undefined;
            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
            string dummyAPNRequested = null;
            string dummyAPNAssigned = null;

            // Both locals start at numeric -1 via Enum.Parse, which is what the caller sees if
            // nothing is read.
            eAAEPSAttachTypeEnum attachType = (eAAEPSAttachTypeEnum)Enum.Parse(typeof(eAAEPSAttachTypeEnum), "-1");
            eAAPDNConnectionRequestTypeEnum pdnconnreq = (eAAPDNConnectionRequestTypeEnum)Enum.Parse(typeof(eAAPDNConnectionRequestTypeEnum), "-1");
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSAttachDetails(5 Param overload)");

                bool functionPassed;
                // The lock keeps the position move and the seven-argument read on the same entry.
                lock (m_ResultQ_Lock)
                {
                    functionPassed = true;
                    // A rejected position skips the read, so all strings stay null and the enums
                    // fall through to -1 below.
                    functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    if (functionPassed)
                        m_eAAObj.ResultsQ.GetEPSAttachDetails(
                            ref PDNType, ref IPAddress, ref InterfaceID, ref attachType, ref pdnconnreq, ref dummyAPNRequested, ref dummyAPNAssigned);
                }
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSAttachDetails");
            }
            // Numeric casts; when nothing was read these produce the wrapper enums' value -1, not
            // the Undefined members set at the top.
            AttachType = (AttachTypeEnum)attachType;
            RequestType = (PDNConnRequestTypeEnum)pdnconnreq;
        }

        /// <summary>Get Attach (leg 2 of attach) details</summary>
        /// <param name="PDNType">PDN Type</param>
        /// <param name="IPAddress">UE PDN IP Address</param>
        /// <param name="InterfaceID">PDN IPv6 Address</param>
        /// <param name="AttachType">Attach type</param>
        /// <param name="RequestType">PDN connection request type</param>
        /// <param name="APNRequested">Reqested APN name</param>
        /// <param name="APNAssigned">Assinged APN name</param>
        public void GetAttachResultDetailsFromQ(out string PDNType, out string IPAddress, out string InterfaceID,
            out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType, out string APNRequested, out string APNAssigned)
        {
            PDNType = null;
            IPAddress = null;
            InterfaceID = null;
            APNAssigned = null;
            APNRequested = null;
            AttachType = AttachTypeEnum.eAAEPSAttachType_Undefined;
            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;

            // Start at numeric -1 through Enum.Parse, which works even if -1 is not a named
            // member.
            eAAEPSAttachTypeEnum attachType = (eAAEPSAttachTypeEnum)Enum.Parse(typeof(eAAEPSAttachTypeEnum), "-1");
            eAAPDNConnectionRequestTypeEnum pdnconnreq = (eAAPDNConnectionRequestTypeEnum)Enum.Parse(typeof(eAAPDNConnectionRequestTypeEnum), "-1");

            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSAttachDetails(7 Param overload)");
                // Unlike the five-output overload, the requested and assigned APN names are passed
                // straight through to the caller.
                m_eAAObj.ResultsQ.GetEPSAttachDetails(ref PDNType, ref IPAddress, ref InterfaceID, ref attachType,
                    ref pdnconnreq, ref APNRequested, ref APNAssigned);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSAttachDetails");
            }
            // When the queue is empty these casts overwrite the Undefined defaults with value -1
            // of the wrapper enums.
            AttachType = (AttachTypeEnum)attachType;
            RequestType = (PDNConnRequestTypeEnum)pdnconnreq;
        }


        /// <summary>Get Attach (leg 2 of attach) details</summary>
        /// <param name="position">Position of desired result in QS</param>
        /// <param name="PDNType">PDN Type</param>
        /// <param name="IPAddress">UE PDN IP Address</param>
        /// <param name="InterfaceID">PDN IPv6 Address</param>        
        /// <param name="AttachType">Attach type</param>
        /// <param name="RequestType">PDN connection request type</param>
        /// <param name="APNRequested">Reqested APN name</param>
        /// <param name="APNAssigned">Assinged APN name</param>
        public void GetAttachResultDetailsFromQ(uint position, out string PDNType, out string IPAddress, out string InterfaceID,
            out AttachTypeEnum AttachType, out PDNConnRequestTypeEnum RequestType, out string APNRequested, out string APNAssigned)
        {
            PDNType = null;
            IPAddress = null;
            InterfaceID = null;
            APNAssigned = null;
            APNRequested = null;
            AttachType = AttachTypeEnum.eAAEPSAttachType_Undefined;
            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;

            // The same -1 starting values as the other attach overloads, returned when the queue
            // is empty or the position is rejected.
            eAAEPSAttachTypeEnum attachType = (eAAEPSAttachTypeEnum)Enum.Parse(typeof(eAAEPSAttachTypeEnum), "-1");
            eAAPDNConnectionRequestTypeEnum pdnconnreq = (eAAPDNConnectionRequestTypeEnum)Enum.Parse(typeof(eAAPDNConnectionRequestTypeEnum), "-1");

            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSAttachDetails(7 Param overload)");
                bool functionPassed;
                // The lock holds across positioning and reading so the seven values come from the
                // entry at position.
                lock (m_ResultQ_Lock)
                {
                    functionPassed = true;
                    functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    if (functionPassed)
                        m_eAAObj.ResultsQ.GetEPSAttachDetails(
                            ref PDNType, ref IPAddress, ref InterfaceID, ref attachType,
                            ref pdnconnreq, ref APNRequested, ref APNAssigned);
                }
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSAttachDetails");
            }
            // Numeric casts from the library enums; wrapper and library enums must share
            // underlying values.
            AttachType = (AttachTypeEnum)attachType;
            RequestType = (PDNConnRequestTypeEnum)pdnconnreq;
        }


        /// <summary>Get eAAResultEnum.eAA_LTE_EPSPDNConnectionResultDetails</summary>
        /// <param name="EPSBearerID">EPS Bearer Identity</param>
        /// <param name="PDNTypeAssigned">PDN Type Assigned</param>
        /// <param name="IPAddress">UE PGW PDN IP Address</param>
        /// <param name="InterfaceID">PDN IPv6 Address</param>        
        /// <param name="RequestType">PDN connection request type</param>
        /// <param name="PDNTypeRequested">PDN Type Requested</param>
        /// <param name="APNRequested">Reqested APN name</param>
        /// <param name="APNAssigned">Assigned APN name</param>
        public void GetEPSPDNConnectDetailsFromQ(out string EPSBearerID, out string PDNTypeAssigned, out string IPAddress, out string InterfaceID,
            out PDNConnRequestTypeEnum RequestType, out string APNRequested, out string APNAssigned, out string PDNTypeRequested)
        {
            EPSBearerID = null;
            PDNTypeAssigned = null;
            IPAddress = null;
            InterfaceID = null;
            APNAssigned = null;
            APNRequested = null;
            PDNTypeRequested = null;

            // Dummy variable - not exposed out to user.
            string pcscfIPv6Assigned = null;
            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
            // Enum.Parse on the numeric string gives -1 as the starting request type, which
            // becomes RequestType if nothing is read.
            eAAPDNConnectionRequestTypeEnum pdnconnreq = (eAAPDNConnectionRequestTypeEnum)Enum.Parse(typeof(eAAPDNConnectionRequestTypeEnum), "-1");

            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSPDNConnectDetailsFromQ");
                // The eighth slot receives the P-CSCF IPv6 address into a local that is dropped,
                // so this overload returns only the eight listed values.
                m_eAAObj.ResultsQ.GetEPSPDNConnectDetail(
                    ref EPSBearerID, ref PDNTypeAssigned, ref IPAddress, ref InterfaceID, ref pdnconnreq,
                    ref APNRequested, ref APNAssigned, ref pcscfIPv6Assigned , ref PDNTypeRequested);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSPDNConnectDetail");
            }
            // The Undefined value assigned above is replaced here; with an empty queue RequestType
            // ends as value -1 of the wrapper enum.
            RequestType = (PDNConnRequestTypeEnum)pdnconnreq;
        }

        /// <summary>Get eAAResultEnum.eAA_LTE_EPSPDNConnectionResultDetails</summary>
        /// <param name="EPSBearerID">EPS Bearer Identity</param>
        /// <param name="PDNTypeAssigned">PDN Type Assigned</param>
        /// <param name="IPAddress">UE PGW PDN IP Address</param>
        /// <param name="InterfaceID">PDN IPv6 Address</param>        
        /// <param name="RequestType">PDN connection request type</param>
        /// <param name="PDNTypeRequested">PDN Type Requested</param>
        /// <param name="APNRequested">Reqested APN name</param>
        /// <param name="APNAssigned">Assigned APN name</param>
        /// <param name="m_PCSCFIPv6Assigned">P-CSCF IPv6 assigned</param>
        /// <param name="m_TechnologyType">Technology</param>
        public void GetEPSPDNConnectDetailsFromQ(out string EPSBearerID, out string PDNTypeAssigned, out string IPAddress, out string InterfaceID,
            out PDNConnRequestTypeEnum RequestType, out string APNRequested, out string APNAssigned, out string PDNTypeRequested, out string m_PCSCFIPv6Assigned,out string m_TechnologyType)
        {
            EPSBearerID = null;
            PDNTypeAssigned = null;
            IPAddress = null;
            InterfaceID = null;
            APNAssigned = null;
            APNRequested = null;
            PDNTypeRequested = null;
            m_PCSCFIPv6Assigned = null;
            m_TechnologyType = "";

            // Dummy variable - not exposed out to user.
            string pcscfIPv6Assigned = null;
            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
            // Starts at numeric -1, which is what RequestType gets when the queue is empty.
            eAAPDNConnectionRequestTypeEnum pdnconnreq = (eAAPDNConnectionRequestTypeEnum)Enum.Parse(typeof(eAAPDNConnectionRequestTypeEnum), "-1");

            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSPDNConnectDetailsFromQ");
                // Ten ref arguments: the local pcscfIPv6Assigned occupies the eighth slot and is
                // dropped, while the caller's m_PCSCFIPv6Assigned is passed as the last argument,
                // so whatever the library writes there is returned.
                m_eAAObj.ResultsQ.GetEPSPDNConnectDetail(
                    ref EPSBearerID, ref PDNTypeAssigned, ref IPAddress, ref InterfaceID, ref pdnconnreq,
                    ref APNRequested, ref APNAssigned, ref pcscfIPv6Assigned, ref PDNTypeRequested, ref m_PCSCFIPv6Assigned);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSPDNConnectDetail");
            }
            // Numeric cast of the library request type into the wrapper enum.
            RequestType = (PDNConnRequestTypeEnum)pdnconnreq;
        }

        /// <summary>Get eAAResultEnum.eAA_LTE_EPSPDNConnectionResultDetails</summary>
        /// <param name="EPSBearerID">EPS Bearer Identity</param>
        /// <param name="PDNTypeAssigned">PDN Type Assigned</param>
        /// <param name="IPAddress">UE PGW PDN IP Address</param>
        /// <param name="InterfaceID">PDN IPv6 Address</param>        
        /// <param name="RequestType">PDN connection request type</param>
        /// <param name="APNNetworkIdentifierRequested">Reqested APN Network Identifier name</param>
        /// <param name="APNNetworkIdentifierAssigned">Assigned APN Network Identifier name</param>
        /// <param name="APNOperatorIdentifierAssigned">Assigned APN Operator Identifier name</param>
        /// <param name="PDNTypeRequested">Requested PDN type</param>
        /// <param name="PCSCFIPv6Assigned">P-CSCF IPv6 address</param>
        /// <param name="LinkMTU">Link MTU</param>
        public void GetEPSPDNConnectDetailsFromQ(out string EPSBearerID, out string PDNTypeAssigned, out string IPAddress, out string InterfaceID,
            out PDNConnRequestTypeEnum RequestType, out string APNNetworkIdentifierRequested, out string APNNetworkIdentifierAssigned, 
            out string APNOperatorIdentifierAssigned,out string PDNTypeRequested, out string PCSCFIPv6Assigned, out string LinkMTU)
        {
            EPSBearerID = null;
            PDNTypeAssigned = null;
            IPAddress = null;
            InterfaceID = null;
            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
            APNNetworkIdentifierRequested = null;
            APNNetworkIdentifierAssigned = null;
            APNOperatorIdentifierAssigned = null;
            PDNTypeRequested = null;
            PCSCFIPv6Assigned = null;
            LinkMTU = null;

            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
            // Starts at numeric -1, so an empty queue yields value -1 of the wrapper enum rather
            // than the Undefined member assigned just above.
            eAAPDNConnectionRequestTypeEnum pdnconnreq = (eAAPDNConnectionRequestTypeEnum)Enum.Parse(typeof(eAAPDNConnectionRequestTypeEnum), "-1");

            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSPDNConnectDetailsFromQ");
                // Eleven ref arguments, all passed through to the caller with no local
                // placeholders; the read uses the current cursor entry.
                m_eAAObj.ResultsQ.GetEPSPDNConnectDetail(
                    ref EPSBearerID, ref PDNTypeAssigned, ref IPAddress, ref InterfaceID, ref pdnconnreq,
                    ref APNNetworkIdentifierRequested, ref APNNetworkIdentifierAssigned, ref APNOperatorIdentifierAssigned, ref PDNTypeRequested, ref PCSCFIPv6Assigned, ref LinkMTU);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSPDNConnectDetail");
            }
            // Overwrites the Undefined default with the cast library value, or -1 when nothing was
            // read.
            RequestType = (PDNConnRequestTypeEnum)pdnconnreq;
        }

        /// <summary>Get eAAResultEnum.eAA_LTE_EPSPDNConnectionResultDetails</summary>
        /// <param name="position">Position of desired result in QS</param>
        /// <param name="EPSBearerID">EPS Bearer Identity</param>
        /// <param name="PDNTypeAssigned">PDN Type Assigned</param>
        /// <param name="IPAddress">UE PGW PDN IP Address</param>
        /// <param name="InterfaceID">PDN IPv6 Address</param>        
        /// <param name="RequestType">PDN connection request type</param>
        /// <param name="APNRequested">Reqested APN name</param>
        /// <param name="APNAssigned">Assigned APN name</param>
        public void GetEPSPDNConnectDetailsFromQ(uint position, out string EPSBearerID, out string PDNTypeAssigned, out string IPAddress, out string InterfaceID,
            out PDNConnRequestTypeEnum RequestType, out string APNRequested, out string APNAssigned, out string PDNTypeRequested)
        {
            EPSBearerID = null;
            PDNTypeAssigned = null;
            IPAddress = null;
            InterfaceID = null;
            APNAssigned = null;
            APNRequested = null;
            PDNTypeRequested = null;

            // Dummy variable - not exposed out to user.
            string pcscfIPv6Assigned = null;
            RequestType = PDNConnRequestTypeEnum.eAAPDNConnectionRequestType_Undefined;
            // The request type starts at numeric -1; the P-CSCF address goes into a local and is
            // not returned by this overload.
            eAAPDNConnectionRequestTypeEnum pdnconnreq = (eAAPDNConnectionRequestTypeEnum)Enum.Parse(typeof(eAAPDNConnectionRequestTypeEnum), "-1");
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSPDNConnectDetailsFromQ");
                bool functionPassed;
                // The lock keeps positioning and the nine-argument read on one entry.
                lock (m_ResultQ_Lock)
                {
                    functionPassed = true;
                    // If the position is rejected, every string stays null and RequestType becomes
                    // -1 of the wrapper enum.
                    functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    if (functionPassed)
                        m_eAAObj.ResultsQ.GetEPSPDNConnectDetail(
                            ref EPSBearerID, ref PDNTypeAssigned, ref IPAddress, ref InterfaceID, ref pdnconnreq,
                            ref APNRequested, ref APNAssigned, ref pcscfIPv6Assigned, ref PDNTypeRequested);
                }
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSPDNConnectDetail");
            }
            // Numeric cast; wrapper and library enums must share underlying values.
            RequestType = (PDNConnRequestTypeEnum)pdnconnreq;
        }


        /// <summary>Get eAAResultEnum.eAA_LTE_EPDGPDNConnectionResultDetails</summary>
        /// <param name="position">Position of desired result in QS</param>
        /// <param name="PDNTypeRequested">PDN Type Requested</param>
        /// <param name="PDNTypeAssigned">PDN Type Assigned</param>
        /// <param name="IPAddressOfMobile">UE PGW PDN IP Address</param>
        /// <param name="IPV6AddressOfMobile">PDN IPv6 Address</param>        
        /// <param name="APNRequested">Reqested APN name</param>
        /// <param name="APNAssigned">Assigned APN name</param>
        /// <param name="APNOperatorIdentifierAssigned">Assigned APN operator identifier</param>
        /// <param name="AttachType">Attach Type</param>
        /// <param name="DNSIPv4AddrAssigned">Assigned DNS IPv4 address</param>
        /// <param name="DNSIPv6AddrAssigned">Assigned DNS IPv6 address</param>
        /// <param name="PCSCFIPv6AddrAssigned">Assigned PCSCF IPv6 address</param>
        public void GetEPDGPDNConnectDetailsFromQ(uint position, out string PDNTypeRequested, out string PDNTypeAssigned, out string IPAddressOfMobile,
            out string IPV6AddressOfMobile, out string APNRequested, out string APNAssigned, out string APNOperatorIdentifierAssigned,
            out EPDGAttachTypeEnum AttachType,out string DNSIPv4AddrAssigned, out string DNSIPv6AddrAssigned, out string PCSCFIPv6AddrAssigned)
        {
            PDNTypeRequested = null;
            PDNTypeAssigned = null;
            IPAddressOfMobile = null;
            IPV6AddressOfMobile = null;
            APNRequested = null;
            APNAssigned = null;
            APNOperatorIdentifierAssigned = null;
            // This Undefined value is replaced by the cast at the end, so it never reaches the
            // caller.
            AttachType = EPDGAttachTypeEnum.eAAEPDGAttachType_Undefined;
            DNSIPv4AddrAssigned = null;
            DNSIPv6AddrAssigned = null;
            PCSCFIPv6AddrAssigned = null;

            // Enum.Parse on a numeric string gives -1 even if no member has that value; this is
            // what AttachType becomes when nothing is read.
            eAAEPDGAttachTypeEnum attachType = (eAAEPDGAttachTypeEnum)Enum.Parse(typeof(eAAEPDGAttachTypeEnum), "-1");
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSPDNConnectDetailsFromQ");
                bool functionPassed;
                // Setting the position and reading the ePDG details under the lock keeps all
                // eleven values from one entry.
                lock (m_ResultQ_Lock)
                {
                    functionPassed = true;
                    // A rejected position leaves every string null and the attach type at -1.
                    functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    if (functionPassed)
                        m_eAAObj.ResultsQ.GetEPDGPDNConnectDetail(
                            ref PDNTypeRequested, ref PDNTypeAssigned, ref IPAddressOfMobile, ref IPV6AddressOfMobile,
                            ref APNRequested, ref APNAssigned, ref APNOperatorIdentifierAssigned, ref attachType, ref DNSIPv4AddrAssigned, ref DNSIPv6AddrAssigned, ref PCSCFIPv6AddrAssigned);
                }
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPDGPDNConnectDetailsFromQ");
            }
            // Numeric cast from the library's ePDG attach type; on an empty queue this yields
            // value -1 of EPDGAttachTypeEnum.
            AttachType = (EPDGAttachTypeEnum)attachType;
        }

        /// <summary>Get eAAResultEnum.eAA_LTE_UEAttachedToPDNDetails</summary>
        /// <param name="NumPDNs">Number of PDNs adopted by UE</param>
        /// <param name="PDNTypeArray">Type of each PDN as an array with NumPDNs elements valid</param>
        /// <param name="PDNIdArray">List of PDN IDs</param>
        /// <param name="MSIPAddrArray">List of IP addresses</param>
        public void GetUEAttachedToPDNDetailsFromQ(out int NumPDNs, out string[] PDNTypeArray, out int[] PDNIdArray, out string[] MSIPAddrArray)
        {
            NumPDNs = 0; 
            // Three-element arrays give the out parameters a value when the queue is empty; on
            // that path the caller gets arrays of nulls and zeros.
            PDNTypeArray = new string[3]; 
            PDNIdArray = new int[3]; 
            MSIPAddrArray = new string[3];
            // Receives the library's PDN type enums, which are turned into strings below for
            // PDNTypeArray.
            AAPDNTypeEnum[] PDNTypeAArray = new AAPDNTypeEnum[3];

            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetUEAttachedToPDNDetails");
                    // The arrays are passed by ref, so the library may replace them with arrays of
                    // other lengths; PDNIdArray and MSIPAddrArray are returned exactly as left by
                    // this call, whatever their length.
                    m_eAAObj.ResultsQ.GetUEAttachedToPDNDetails(ref NumPDNs, ref PDNTypeAArray, ref PDNIdArray, ref MSIPAddrArray);

                    // When NumPDNs is 0, PDNTypeArray is returned as the initial three-element
                    // array of nulls.
                    if (NumPDNs > 0)
                    {
                        DLSMain.InstrumentAPITrace("UE attached to ", NumPDNs, " PDNs");
                        DLSMain.InstrumentAPITrace("AAPDNTypeArray size = " + PDNTypeAArray.Length);
                        DLSMain.InstrumentAPITrace("PDNIdArray size = " + PDNIdArray.Length);
                        DLSMain.InstrumentAPITrace("MSIPAddrArray size = " + MSIPAddrArray.Length);

                        // PDNTypeArray is rebuilt with exactly NumPDNs elements; for example
                        // NumPDNs = 2 gives a two-element array even if PDNTypeAArray is longer.
                        PDNTypeArray = new string[NumPDNs];
                        for (int i = 0; i < NumPDNs; i++)
                        {
                            DLSMain.InstrumentAPITrace("Updating PDNTypeArray element");
                            // ToString on an enum gives its member name, or the number if no
                            // member matches; if NumPDNs exceeds PDNTypeAArray.Length this
                            // indexing throws and the exception is wrapped below.
                            PDNTypeArray[i] = PDNTypeAArray[i].ToString();
                        }
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("UE attached to Zero PDNs");
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetUEAttachedToPDNDetails");
                }
            }
            catch (Exception e)
            {
                // Every failure in this method, including an out-of-range index or a library
                // error, reaches the caller as a DLSException wrapping the original.
                throw new DLSException(e);
            }
        }

        /// <summary>Get eAAResultEnum.eAA_LTE_UEAttachedToPDNDetails</summary>
        /// <param name="position">Position of desired result in QS</param>
        /// <param name="NumPDNs">Number of PDNs adopted by UE</param>
        /// <param name="PDNTypeArray">Type of each PDN as an array with NumPDNs elements valid</param>
        /// <param name="PDNIdArray">List of PDN IDs</param>
        /// <param name="MSIPAddrArray">List of IP addresses</param>
        public void GetUEAttachedToPDNDetailsFromQ(uint position, out int NumPDNs, out string[] PDNTypeArray, out int[] PDNIdArray, out string[] MSIPAddrArray)
        {
            NumPDNs = 0;
            PDNTypeArray = new string[3];
            PDNIdArray = new int[3];
            MSIPAddrArray = new string[3];
            // Same three-element starting buffers as the cursor-based overload, returned unchanged
            // when the queue is empty or the position is rejected.
            AAPDNTypeEnum[] PDNTypeAArray = new AAPDNTypeEnum[3];

            try
            {
                if (m_eAAObj.ResultsQ.NumEntries > 0)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetUEAttachedToPDNDetails");
                    bool functionPassed;
                    // Only positioning and reading are locked; the conversion to strings below
                    // works on the local copies after the lock is released.
                    lock (m_ResultQ_Lock)
                    {
                        functionPassed = true;
                        // A rejected position leaves NumPDNs at 0, so the code below traces the
                        // zero-PDN message rather than an error.
                        functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                        if (functionPassed)
                            m_eAAObj.ResultsQ.GetUEAttachedToPDNDetails(
                                ref NumPDNs, ref PDNTypeAArray, ref PDNIdArray, ref MSIPAddrArray);
                    }

                    // Evaluated outside the lock on values already copied out, so another caller
                    // moving the cursor no longer affects them.
                    if (NumPDNs > 0)
                    {
                        DLSMain.InstrumentAPITrace("UE attached to ", NumPDNs, " PDNs");
                        DLSMain.InstrumentAPITrace("AAPDNTypeArray size = " + PDNTypeAArray.Length);
                        DLSMain.InstrumentAPITrace("PDNIdArray size = " + PDNIdArray.Length);
                        DLSMain.InstrumentAPITrace("MSIPAddrArray size = " + MSIPAddrArray.Length);

                        PDNTypeArray = new string[NumPDNs];
                        for (int i = 0; i < NumPDNs; i++)
                        {
                            DLSMain.InstrumentAPITrace("Updating PDNTypeArray element");
                            PDNTypeArray[i] = PDNTypeAArray[i].ToString();
                        }
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("UE attached to Zero PDNs");
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetUEAttachedToPDNDetails");
                }
            }
            catch (Exception e)
            {
                // Any exception from positioning, reading or conversion is rethrown wrapped in
                // DLSException.
                throw new DLSException(e);
            }
        }


        /// <summary>Get Attach (leg 2 of attach) failure details</summary>
        /// <param name="FailureReason">Attach failure reason</param>
        public void GetAttachResultDetailsFromQ(out AttachFailureEnum FailureReason)
        {
            // Enum.Parse on "0" gives the library enum's zero value even if no member is named for
            // it; this is what the caller receives when the queue is empty.
            eAAEPSAttachFailureEnum failureReason = (eAAEPSAttachFailureEnum)Enum.Parse(typeof(eAAEPSAttachFailureEnum), "0");
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSAttachDetails");
                // This one-argument form reads only the attach failure reason from the current
                // cursor entry.
                m_eAAObj.ResultsQ.GetEPSAttachDetails(ref failureReason);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSAttachDetails");
            }
            // Numeric cast, so AttachFailureEnum must keep the library enum's underlying numbers.
            FailureReason = (AttachFailureEnum)failureReason;
        }

        /// <summary>Get Attach (leg 2 of attach) failure details</summary>
        /// <param name="position">Position of desired result in QS</param>
        /// <param name="FailureReason">Attach failure reason</param>
        public void GetAttachResultDetailsFromQ(uint position, out AttachFailureEnum FailureReason)
        {
            // Starts at zero, which is returned when the queue is empty or the position is
            // rejected.
            eAAEPSAttachFailureEnum failureReason = (eAAEPSAttachFailureEnum)Enum.Parse(typeof(eAAEPSAttachFailureEnum), "0");
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", position.ToString());
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetEPSAttachDetails");
                bool functionPassed;
                // The lock holds across positioning and reading so the reason comes from the entry
                // at position.
                lock (m_ResultQ_Lock)
                {
                    functionPassed = true;
                    // If SetCurrentPosition fails the read is skipped and FailureReason becomes
                    // the wrapper enum's value 0.
                    functionPassed = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                    if (functionPassed)
                        m_eAAObj.ResultsQ.GetEPSAttachDetails(ref failureReason);
                }
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetEPSAttachDetails");
            }
            // Numeric cast from the library failure enum into the wrapper's AttachFailureEnum.
            FailureReason = (AttachFailureEnum)failureReason;
        }
        #endregion
    }
}

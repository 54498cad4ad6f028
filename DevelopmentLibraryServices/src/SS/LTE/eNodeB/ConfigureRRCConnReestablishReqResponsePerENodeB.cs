/*
 * Configures how the emulator's eNodeB answers an RRC connection reestablishment request: which
 * response to give, a delay before it and a repetition value. The delay and repetition setters
 * check their ranges, while Response is stored as given. Commit has no dirty tracking and sends
 * all three values on every call to the eNodeB chosen by eNodeBRef.eNodeBIndex, so the object must
 * be built with an eNodeB instance.
 */
using System;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
	/// <summary>
	///  Serialized Copy of ConfigureRRCConnReestablishReqResponsePerENodeB class
	/// </summary>
	[Serializable]
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class ConfigureRRCConnReestablishReqResponsePerENodeB : BaseConfigurationStep
	{
		
		public enum RRCConnectionReestablishmentRequestResponseEnum
		{
			DefaultSignaling = 0,
			NoResponse = 1,
			RRCConnectionReestablishmentReject = 2,   
		}

		private RRCConnectionReestablishmentRequestResponseEnum m_Response;
	    private int m_PRDelay;
	    private short m_Repetition;
		
		public RRCConnectionReestablishmentRequestResponseEnum Response
		{
			get { return m_Response; }
			set { m_Response = value; }
		}
		
		public int PreResponseDelay
		{
			get { return m_PRDelay;}
			set 
			{
				// Both ends are accepted: 0 and 100 are stored, while -1 or 101 throw and leave
				// the old value in place.
				if(value < 0 || value > 100)
					throw new DLSException("Illegal range for delay, must be between (0,100)");	
				else
					m_PRDelay = value;
			}
		}

		public short Repetition
		{
			get { return m_Repetition; }
		    set 
		    {
		        // Accepts -1 through 254 inclusive; -1 is also the default set by InitializeVars.
		        if (value < -1 || value > 254)
		            throw new DLSException("Illegal range for Repetition, must be between (-1,254)");
		        else
		            m_Repetition = value;
		    }
		}

		
		protected override void InitializeVars()
		{
		    m_Response = RRCConnectionReestablishmentRequestResponseEnum.DefaultSignaling;
            m_PRDelay = 0;
            m_Repetition = -1;
		}

		/// <summary>eNodeB reference object</summary>
		[NonSerialized]
		internal eNodeB eNodeBRef = null;
		public ConfigureRRCConnReestablishReqResponsePerENodeB(eNodeB instance)
		{
			eNodeBRef = instance;
			InitializeVars();
		}

		/// <summary>
		/// Without a dirty flag, calling Commit twice sends the same three values twice.
		/// </summary>
		public override DLSResultEnum Commit()
		{
			DLSResultEnum result = DLSResultEnum.DLS_ERROR;
			try
			{
				//Get Hardware instance 
				CeAirAccess instHandle = (CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
				
				//Get instance to eAirAccess API object
				eAirAccess.API.eAirAccessAPI api = instHandle.m_eAAObj;
				
				//Trace Result needed
                DLSLogging.Trace("eAA.LTE.ConfigureRRCConnReestablishReqResponsePerENodeB", this.m_Response, this.m_PRDelay, this.m_Repetition);
				
				//Invoke Command
                api.LTE.eNodeB[eNodeBRef.eNodeBIndex].CustomizeRRCConnectionReestablishmentEvent(this.m_Response, this.m_PRDelay, this.m_Repetition);
				
				//Success
				result = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception e)
			{
				// Only the message of the original exception is kept. It is not attached as an
				// inner exception, so its stack trace is lost here.
				throw new DLSException("Error occurred during ConfigureRRCConnReestablishReqResponsePerENodeB : Exception " + e.Message);
			}
			return result;
		}

		
        /// <summary>
        /// Values go through the property setters so the range checks apply. They are assigned in
        /// order, so if PreResponseDelay is out of range, Response has already changed, Repetition
        /// has not, and nothing is sent. The trace above is written before any check.
        /// </summary>
        public virtual DLSResultEnum Commit(RRCConnectionReestablishmentRequestResponseEnum Response, int PreResponseDelay, short Repetition)
		{
            DLSLogging.Trace("eAA.LTE.ConfigureRRCConnReestablishReqResponsePerENodeB", Response, PreResponseDelay, Repetition);
			this.Response = Response;
            this.PreResponseDelay = PreResponseDelay;
            this.Repetition = Repetition;
            return Commit();
		}

	}
}

using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.Instruments
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class BaseInstrument : MarshalByRefObject, IInstrument
    {
        /// <summary>
		/// The IP address of the instrument
		/// </summary>
		protected string m_IPAddress;
		/// <summary>
		/// The Port number of the instrument
		/// </summary>
		protected string m_PortNum;

 		/// <summary>
		/// The model code (MAC version) of the instrument
		/// </summary>
		protected string m_Model;
		/// <summary>
		/// The code containing all of the options on the instrument. The interpretation of the code is instrument-specific
		/// </summary>
		protected string m_InstalledOptions;
		/// <summary>
		/// The (optional) serial number of the instrument.
		/// </summary>
		protected string m_SerialNum;

        /// <summary>
        /// One counter is shared by every subclass, so numbering runs across all instrument types
        /// in the application domain rather than per type.
        /// </summary>
        [NonSerialized]
        protected static int g_NextInstanceID = 1;
        /// <summary>
        /// Left out of serialization, so a deserialized copy keeps the default of 0, because
        /// constructors do not run during deserialization.
        /// </summary>
        [NonSerialized]
		protected readonly int m_InstanceID;

        /// <summary>
		/// Indicates whether the device is active and controlable or not
		/// </summary>
		protected bool m_bEnabled = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public BaseInstrument()
		{
			// Post-increment, so the first instrument gets ID 1, the second gets 2, and the
			// counter then reads 3.
			m_InstanceID = g_NextInstanceID++;
		}

		#region Implementation of IInstrument

		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual void Connect() {}
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual void Disconnect() {}
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual void EnsureIdle() {}
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual void Reset() {}
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual void StartCallProcessing() {}
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual void StopCallProcessing() {}
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual void SaveInstrumentLogs(string ResultPath) {} 
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual void ClearInstrumentLogs() {} 
		/// <summary>
		/// By default there is no underlying instance: the getter returns null and assignments are
		/// discarded.
		/// </summary>
		public virtual object InstrumentInstance {
			get {return null;} set {}}
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual bool Enabled {
			get 
			{
				return m_bEnabled;
			}
			set 
			{
				m_bEnabled = value;
			}
		}
		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual string IPAddress	{
			get 
			{
				return m_IPAddress;
			}
			set
			{ 
				m_IPAddress = value;
			}
		}

		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual string ModelNumber
		{
			get {return m_Model;}
			set {m_Model = value;}
		}

		/// <summary>
		/// See the interface description.
		/// </summary>
		public virtual string InstanceName
		{
			// Uses the runtime subclass name, so the third instrument of a class named Foo reads
			// "Foo #3".
			get {return (this.GetType().Name) + " #" + m_InstanceID.ToString();} 
		}

		public override string ToString()
		{
			// For that instrument, this gives "[Foo #3]".
			return '['+InstanceName+']';
		}
		#endregion
	}
}

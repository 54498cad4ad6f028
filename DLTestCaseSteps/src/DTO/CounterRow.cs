/*
 * A data-contract row holding an ID, technology type, message text and minimum and maximum
 * instance counts. Each property setter stores its value and then raises PropertyChanged with that
 * property's name, so bound views refresh.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using DLTestCaseSteps.QuerySteps;
namespace DLTestCaseSteps.DTO
{

	[DataContract]
	[Serializable()]
	public class CounterRow : INotifyPropertyChanged
	{
		private int id = 0;
		private TechType techType = TechType.LTE;
		private String message = "";
		private int instancesMin = 1;
		private int instancesMax = 1;

		[DataMember()]
		public int ID
		{
			get { return id; }
			set { id = value; NotifyPropertyChanged("ID"); }
		}
		[DataMember()]
		public TechType TechType
		{
			get { return techType; }
			set { techType = value; NotifyPropertyChanged("TechType"); }
		}
		[DataMember()]
		public String Message
		{
			get { return message; }
			// A second notification named Value is raised here, so listeners watching that name
			// also refresh when the message changes.
			set { message = value; NotifyPropertyChanged("Message"); NotifyPropertyChanged("Value"); }
		}
		[DataMember()]
		public int InstancesMin
		{
			get { return instancesMin; }
			set { instancesMin = value; NotifyPropertyChanged("InstancesMin"); }
		}
		[DataMember()]
		public int InstancesMax
		{
			get { return instancesMax; }
			set { instancesMax = value; NotifyPropertyChanged("InstancesMax"); }
		}
		private void NotifyPropertyChanged(String name)
		{
			// With no subscribers the event is null, and invoking it would throw, so raising is
			// skipped.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
	}
}

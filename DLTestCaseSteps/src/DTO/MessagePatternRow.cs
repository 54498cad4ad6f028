/*
 * Holds one row of a message pattern as a data contract, in one of two forms. When Type is Message
 * the row carries a message name, and otherwise it carries a duration. The Value property is a
 * single editable column that reads and writes whichever of the two applies. Setters for Type,
 * Message and Duration also raise a change for Value, so a bound view showing Value refreshes when
 * the active field or the mode changes. The count, timing and tolerance properties raise no change
 * notifications.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DLTestCaseSteps.QuerySteps;

namespace DLTestCaseSteps.DTO
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute]
    public class MessagePatternRow : INotifyPropertyChanged
    {
        /// <summary>
        /// Field initialisers set the defaults for a newly constructed row: an LTE message row
        /// expecting exactly one instance, with timing off and every time value at zero.
        /// </summary>
        private int id = 0;
        private MessagePatternRowType type = MessagePatternRowType.Message;
        private TechType techType = TechType.LTE;
        private String message = "";
        private int instancesMin = 1;
        private int instancesMax = 1;
        private bool timingEnabled = false;
        /// <summary>
        /// These two flags are stored independently, and nothing in this class keeps them opposite
        /// to each other.
        /// </summary>
        private bool isRelative = true;
        private bool isAbsolute = false; 
        private int startTime = 0;
        private int duration = 0;
        private int toleranceUp = 0;
        private int toleranceDown = 0;
        /// <summary>
        /// Stays null until a sub-query configuration is assigned through SubQueryConfig.
        /// </summary>
        private QueryConfiguration subQueryConfig = null;


        [System.Runtime.Serialization.DataMember]
        public int ID
        {
            get { return id; }
            set
            {
                id = value;
                NotifyPropertyChanged("ID");
            }
        }

        [System.Runtime.Serialization.DataMember]
        public MessagePatternRowType Type
        {
            get { return type; }
            // Changing Type switches which field Value exposes, so Value is announced as changed
            // even though its stored data did not change.
            set
            {
                type = value;
                NotifyPropertyChanged("Type");
                NotifyPropertyChanged("Value");
            }
        }
      
        /// <summary>
        /// For example, with Type not Message and Duration 250, this returns "250". Without an
        /// explicit Order, DataContractSerializer handles members alphabetically, so Type is
        /// deserialised before Value and this setter sees the row's final Type.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public String Value {
            get
            {
                if (this.Type == MessagePatternRowType.Message)
                    return this.Message;
                else
                    return this.Duration.ToString();
            }
            set
            {
                if (this.Type == MessagePatternRowType.Message)
                    this.Message = value;
                else
                    this.Duration = Int32.Parse(value);

                NotifyPropertyChanged("Value");
            } 
        }

        [System.Runtime.Serialization.DataMember]
        public TechType TechType
        {
            get { return techType; }
            set
            {
                techType = value;
                NotifyPropertyChanged("TechType");
            }
        }

        [System.Runtime.Serialization.DataMember]
        public String Message
        {
            get { return message; }
            set
            {
                message = value;
                NotifyPropertyChanged("Message");
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// The setter raises no PropertyChanged, and nothing here checks that InstancesMin is no
        /// greater than InstancesMax.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int InstancesMin
        {
            get { return instancesMin; }
            set { instancesMin = value; }
        }

        [System.Runtime.Serialization.DataMember]
        public int InstancesMax
        {
            get { return instancesMax; }
            set { instancesMax = value; }
        }

        [System.Runtime.Serialization.DataMember]
        public bool TimingEnabled
        {
            get { return timingEnabled; }
            set { timingEnabled = value; }
        }

        [System.Runtime.Serialization.DataMember]
        public bool IsRelative
        {
            get { return isRelative; }
            set { isRelative = value; }
        }
        
        [System.Runtime.Serialization.DataMember]
        public bool IsAbsolute
        {
            get { return isAbsolute; }
            set { isAbsolute = value;  }
        }

        [System.Runtime.Serialization.DataMember]
        public int StartTime
        {
            get { return startTime; }
            set {startTime = value;}
        }

        [System.Runtime.Serialization.DataMember]
        public int Duration
        {
            get { return duration; }
            set { duration = value;
            NotifyPropertyChanged("Duration");
            NotifyPropertyChanged("Value");
            }
        }

        [System.Runtime.Serialization.DataMember]
        public int ToleranceUp
        {
            get { return toleranceUp; }
            set { toleranceUp = value; }
        }

        [System.Runtime.Serialization.DataMember]
        public int ToleranceDown
        {
            get { return toleranceDown; }
            set { toleranceDown = value; }
        }

        [System.Runtime.Serialization.DataMember]
        public QueryConfiguration SubQueryConfig
        {
            get { return subQueryConfig; }
            set { subQueryConfig = value; }
        }

        
        /// <summary>
        /// The null check skips raising the event when no handler is subscribed, as with a row that
        /// is not bound to any view.
        /// </summary>
        private void NotifyPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

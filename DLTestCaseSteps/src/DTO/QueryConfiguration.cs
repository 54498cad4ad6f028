/*
 * Holds the counter rows and message pattern rows of a query as two BindingLists, which raise
 * change notifications for bound controls. Both start as empty lists, so the getters return null
 * only after null has been assigned through a setter.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace DLTestCaseSteps.DTO
{
    public class QueryConfiguration
    {
        private BindingList<CounterRow> counterList = new BindingList<CounterRow>();
        private BindingList<MessagePatternRow> messagePatternRowList = new BindingList<MessagePatternRow>();

    
        public BindingList<CounterRow> CounterList
        {
            set
            {
                counterList = value;
            }
            get
            {
                return counterList;
            }
        }
        public BindingList<MessagePatternRow> MessagePatternRowList
        {
            set
            {
                messagePatternRowList = value;
            }
            get
            {
                return messagePatternRowList;
            }
        }
    }

    
}

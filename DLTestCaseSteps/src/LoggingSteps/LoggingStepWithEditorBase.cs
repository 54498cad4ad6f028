/*
 * Defines a base for logging steps that are edited through their own editor. It hides several
 * inherited LoggingQuery properties from XML and from the property grid. It shows a fixed label
 * row whose grid editor is Util.StepTypeEditor, and it keeps the step's markup text in
 * StepContent, trimmed to its outermost angle brackets. The editor form itself is left to derived
 * classes through the virtual CreateEditorForm.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using DLTestCase;
using DLTestCaseSteps.Interfaces;
using DLTestCaseSteps.Util;

namespace DLTestCaseSteps.LoggingSteps
{
    /// <summary>
    /// Base for querys that need their own editor
    /// </summary>
    public abstract class LoggingStepWithEditorBase : LoggingQuery, IEditableStep 
    {
        #region fields

        [NonSerialized]
        string loggingEditor = "Edit Logging Step...";
        private string content = "";



        /// <summary>
        /// Each of the next overrides only forwards to the base member; the attributes keep these
        /// values out of XmlSerializer output and hide them in the property grid.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public override bool Blocking { get { return base.Blocking; } set { base.Blocking = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public override DataSeries[]      StepPropertyNames
        { get { return base.StepPropertyNames; } set { base.StepPropertyNames = value; } }
        [XmlIgnore]
        [Browsable(false)]
        public override DataSeries[]      MessageAnnotations
        { get { return base.MessageAnnotations; } set { base.MessageAnnotations = value; } }
        /// <summary>
        /// SamplingPeriod is hidden with new rather than overridden, so code holding a base-typed
        /// reference calls the base property directly; both paths read and write the same base
        /// value.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        new public int SamplingPeriod { get { return base.SamplingPeriod; } set { base.SamplingPeriod = value; } }
        /// <summary>
        /// Hidden because Mono's grid files the steps' "Options" category under this property of
        /// the same name, where LoggingEnabled and Timeout are never shown.
        /// </summary>
        [Browsable(false)]
        public override System.Collections.Hashtable Options { get { return base.Options; } set { base.Options = value; } }

        /// <summary>
        /// XmlIgnore keeps the label out of saved steps, the Editor attribute hands editing of this
        /// grid row to Util.StepTypeEditor, and the setter discards any assignment.
        /// </summary>
        [Category("Editor"), 
        Editor(typeof(Util.StepTypeEditor), typeof(UITypeEditor)), XmlIgnore, 
        Description("Logging Editor")]
        public string LoggingEditor
        {
            get
            {
                return this.loggingEditor;
            }
            set
            {
                ;
            }
        }

        [Browsable(false)]
        public string StepContent
        {
            get { return this.content; }
            set {
                if( value != null )
                {
                    // Keeps only the span from the first '<' to the last '>', so "log: <step
                    // a='1'/> done" becomes "<step a='1'/>"; null, or text lacking either
                    // character, is stored as given.
                    int start = value.IndexOf('<');
                    int end = value.LastIndexOf('>');
                    if( start != -1 && end != -1 )
                    {
                        value = value.Substring( start, end - start + 1 );
                    }
                }
                this.content = value;        
            }
        }
        #endregion fields

        #region virtual methods

        /// <summary>
        /// Create the editor form
        /// </summary>
        /// <returns>This implementation returns null</returns>
        [Browsable(false)]
        public virtual IEditorForm CreateEditorForm()
        {
            return null;
        }

        #endregion virtual methods
    }
}

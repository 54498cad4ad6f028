#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevelopmentLibraryServices;
using DLTestCase;
using System.Drawing.Design;
using System.Windows.Forms;
using DLTestCaseSteps.Util;
using System.Xml.Serialization;
using DLTestCaseSteps.Interfaces;

#endregion



namespace DLTestCaseSteps.ConfigurationSteps
{
    public abstract class ConfigurationStepWithEditorBase : CConfig, IEditableStep
    {
        [Description("Configuration Editor")]
        [Editor(typeof(StepTypeEditor), typeof(UITypeEditor))]
        [Category("Editor")]
        [XmlIgnore]
        public string ConfigEditor
        {
            get { return configEditor; }
            // The value is fixed and serves only as the label that opens the editor in the
            // property grid, so assignments are ignored.
            set { }
        }

        [DefaultValue("Edit Configuration Step...")]
        private string configEditor = "Edit Configuration Step...";

        [Browsable(false)]
        public string StepContent
        {
            get { return stepContent; }
            set 
            { 
                stepContent = value;
                // Escaped angle brackets are turned back into literal characters; for example
                // "&lt;a&gt;" is stored as "<a>". Assigning through the property runs this setter
                // once more, but it stops because the content no longer contains "&lt;".
                if (StepContent.Contains("&lt;"))
                {
                    StepContent = StepContent.Replace("&lt;", "<").Replace("&gt;", ">");
                }
            }
        }

        private string stepContent = "";



        /// <summary>
        /// Returns null unless a derived step overrides it to supply an editor form.
        /// </summary>
        public virtual IEditorForm CreateEditorForm()
        {
            return null;
        }

    }

 }

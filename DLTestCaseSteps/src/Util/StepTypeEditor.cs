/*
 * Property-grid editor that opens a modal form supplied by the step being edited. It loads the
 * step's content into that form and, when the form closes, writes the form's content back into the
 * step and also returns it as the new value. If the editor service, the instance or the form is
 * missing, the incoming value is returned unchanged.
 */
using System;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using DLTestCaseSteps.Interfaces;

namespace DLTestCaseSteps.Util
{
    public class StepTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if( edSvc != null && context.Instance != null )
            {
                IEditableStep es = context.Instance as IEditableStep;
                if( es != null)
                {
                    IEditorForm f = es.CreateEditorForm();

                    if( f != null )
                    {
                        // Only &lt; and &gt; are decoded, so the form shows literal angle
                        // brackets. The decoded text is also stored back into the step.
                        if (es.StepContent.Contains("&lt;"))
                        {
                            es.StepContent = es.StepContent.Replace("&lt;", "<").Replace("&gt;", ">");
                        }
                        f.Content = es.StepContent;
                        f.ShowDialog();

                        // The content is taken once the dialog closes. No dialog result is checked
                        // here.
                        es.StepContent = f.Content;
                        value = f.Content;
                    }
                }
            }

            return value;
        }
    }
}

/*
 * Modal property-grid editor for a list of ResultEnum values. It opens LogLTEResultQForm seeded
 * with the current list. Afterwards it stores the form's m_EventsList on the edited
 * LogLTEResultQueue as TrackingResults and returns that same list as the new property value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.LTE
{
    class EventsTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Show the UI editor
        /// </summary>        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }


        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            System.Windows.Forms.Design.IWindowsFormsEditorService service =
                               (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(
                               typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

            StepForms.LogLTEResultQForm ping =
               new StepForms.LogLTEResultQForm((List<ResultEnum>)value);

            // Without an editor service no dialog is shown, and the form's list is still written
            // back and returned.
            if (service != null)
            {
                service.ShowDialog(ping);
            }
            
            LogLTEResultQueue rsq = context.Instance as LogLTEResultQueue;
            
            rsq.TrackingResults = ping.m_EventsList;
            
            return ping.m_EventsList;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}

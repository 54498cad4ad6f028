/*
 * A modal editor that exposes its text content and returns a dialog result.
 */
using System.Windows.Forms;

namespace DLTestCaseSteps.Interfaces
{
    public interface IEditorForm
    {
        string Content { get; set; }
        DialogResult ShowDialog();
    }
}

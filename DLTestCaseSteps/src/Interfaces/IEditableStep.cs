/*
 * A step whose text content is edited through the editor form it creates.
 */
namespace DLTestCaseSteps.Interfaces
{
    public interface IEditableStep
    {
        string StepContent { get; set; }
        IEditorForm CreateEditorForm();
    }
}

// Stands in for the Office ribbon's extensibility interfaces (Microsoft.Office.Core): the object the host
// asks for its ribbon XML, the control a callback is for, and the loaded ribbon that can be redrawn.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }
}

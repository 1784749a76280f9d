// Stands in for Office's task-pane dock positions (Microsoft.Office.Core.MsoCTPDockPosition), with Office's values.
namespace Microsoft.Office.Core
{
    public enum MsoCTPDockPosition { msoCTPDockPositionLeft = 0, msoCTPDockPositionTop = 1, msoCTPDockPositionRight = 2, msoCTPDockPositionBottom = 3, msoCTPDockPositionFloating = 4 }
}

// Stands in for the Office enumerations (Microsoft.Office.Core.Mso*) that the code names, with Office's values.
namespace Microsoft.Office.Core
{
    public enum MsoLanguageID { msoLanguageIDNone = 0, msoLanguageIDEnglishUS = 1033, msoLanguageIDFrench = 1036, msoLanguageIDFrenchCanadian = 3084, msoLanguageIDEnglishCanadian = 4105, msoLanguageIDSwissFrench = 4108 }
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
    public enum MsoCTPDockPosition { msoCTPDockPositionLeft = 0, msoCTPDockPositionTop = 1, msoCTPDockPositionRight = 2, msoCTPDockPositionBottom = 3, msoCTPDockPositionFloating = 4 }
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1, msoTextOrientationUpward = 2, msoTextOrientationDownward = 3 }
}

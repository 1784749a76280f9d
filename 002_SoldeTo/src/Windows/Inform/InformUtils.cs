/*
 * Reports whether a Word document's custom property FromInFORM reads exactly the text True.
 */
using Microsoft.Office.Interop.Word;
using SoldeTo;
using SoldeTo.Util;

namespace SoldeTo.Windows.Inform
{
  public class InformUtils
  {
    public static bool IsDocumentInformType(Document doc)
    {
      return (DocumentPropertyUtil.ReadProperty("FromInFORM", doc) == "True");
    }
  }
}

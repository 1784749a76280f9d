using System.Windows;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Body = DocumentFormat.OpenXml.Wordprocessing.Body;
using BreakValues = DocumentFormat.OpenXml.Wordprocessing.BreakValues;
using SectionType = DocumentFormat.OpenXml.Wordprocessing.SectionType;
using SoldeTo.Common;

namespace SoldeTo.Addenda
{
    /// <summary>
    /// No members are defined; the type can only be instantiated.
    /// </summary>
    public class AddendaUtils
    {
    }
}

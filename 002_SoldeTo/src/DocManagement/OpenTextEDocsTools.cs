/*
 * Gets the same DMS details as NetDocumentsTools but by running Word macros by name through
 * Application.Run, passing the document's full name; any exception is logged and null returned.
 */
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using System;

namespace SoldeTo.DocManagement
{
    public class OpenTextEDocsTools : IDMSTools
    {
        private const string GETDMSVARIABLES_MACRO_NAME = "GetDMSVariables";
        private const string ISTHISDOCUMENTFROMDMS_MACRO_NAME = "IsThisDocumentFromDMS";

        public DMSVariables GetDMSVariables(string fullName)
        {
            try
            {
                // The macro's return value is converted to string here and to bool? below; a
                // missing macro or a value of another type throws and is caught.
                string json = ThisAddIn.Instance.Application.Run(GETDMSVARIABLES_MACRO_NAME, fullName);
                return JsonConvert.DeserializeObject<DMSVariables>(json);
            }
            catch (Exception ex)
            {
                Common.Logger.LogException(ex);
            }

            return null;
        }

        public bool? IsThisDocumentFromDMS(string fullName)
        {
            try
            {
                return ThisAddIn.Instance.Application.Run(ISTHISDOCUMENTFROMDMS_MACRO_NAME, fullName);
            }
            catch (Exception ex)
            {
                Common.Logger.LogException(ex);
            }

            return null;
        }
    }
}

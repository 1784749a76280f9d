/*
 * Reads document-management details for a Word document through another COM add-in loaded in Word,
 * found by ProgId. Both public methods look the add-in up, take its automation object and call a
 * method of the same name on it late-bound through dynamic; GetDMSVariables also parses the
 * returned JSON into DMSVariables. A missing add-in, a null automation object or an exception from
 * the call is logged and yields null.
 */
using Newtonsoft.Json;
using System;

namespace SoldeTo.DocManagement
{
    public class NetDocumentsTools : IDMSTools
    {
        /// <summary>
        /// Key used to find the add-in in Word's COMAddIns collection.
        /// </summary>
        private const string NetDocumentsProgId = "word lx nd integration";

        /// <summary>
        /// Null when the add-in is not registered in Word: the lookup's exception is logged.
        /// </summary>
        private static Microsoft.Office.Core.COMAddIn FindAddIn()
        {
            try
            {
                return ThisAddIn.Instance.Application.COMAddIns.Item(NetDocumentsProgId);
            }
            catch (Exception ex)
            {
                Common.Logger.LogException(ex);
                return null;
            }
        }

        public DMSVariables GetDMSVariables(string fullName)
        {
            // hasErrors gates each later step, so once a check fails the method falls through to
            // the final return null.
            bool hasErrors = false;
            var addIn = FindAddIn();

            if (addIn == null)
            {
                Common.Logger.Log("COM Add-in " + NetDocumentsProgId + " is not loaded in Word.");
                hasErrors = true;
            }

            if (!hasErrors)
            {
                // dynamic defers the method lookup to run time, so a missing or mismatched method
                // on the add-in surfaces only as an exception in the try below.
                dynamic automationObject = addIn.Object;

                if (automationObject == null)
                {
                    Common.Logger.Log("Failed to access the automation object for " + NetDocumentsProgId + ".");
                    hasErrors = true;
                }

                if (!hasErrors)
                {
                    try
                    {
                        string json = automationObject.GetDMSVariables(fullName);
                        // Deserialization errors are caught along with call errors, so malformed
                        // JSON also ends in a logged exception and null.
                        return JsonConvert.DeserializeObject<DMSVariables>(json);
                    }
                    catch (Exception ex)
                    {
                        Common.Logger.LogException(ex);
                    }
                }
            }

            return null;
        }

        public bool? IsThisDocumentFromDMS(string fullName)
        {
            bool hasErrors = false;
            var addIn = FindAddIn();

            if (addIn == null)
            {
                Common.Logger.Log("COM Add-in " + NetDocumentsProgId + " is not loaded in Word.");
                hasErrors = true;
            }

            if (!hasErrors)
            {
                dynamic automationObject = addIn.Object;

                if (automationObject == null)
                {
                    Common.Logger.Log("Failed to access the automation object for " + NetDocumentsProgId + ".");
                    hasErrors = true;
                }

                if (!hasErrors)
                {
                    try
                    {
                        // The dynamic result is converted to bool? on return: a null result passes
                        // through as null, and a value that can't convert throws inside the try
                        // and is logged, giving null.
                        return automationObject.IsThisDocumentFromDMS(fullName);
                    }
                    catch (Exception ex)
                    {
                        Common.Logger.LogException(ex);
                    }
                }
            }

            return null;
        }
    }
}

/*
 * Both members take a document full name; IsThisDocumentFromDMS can return null.
 */
using SoldeTo.Settings;
using Newtonsoft.Json;
using System;

namespace SoldeTo.DocManagement
{
    public interface IDMSTools
    {
        bool? IsThisDocumentFromDMS(String fullName);
        DMSVariables GetDMSVariables(String fullName);
    }
}

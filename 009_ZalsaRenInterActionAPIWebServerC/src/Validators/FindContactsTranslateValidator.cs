/*
 * Checks a contact search before translation, and criteria are required. When return options are
 * sent, the preference, additional field, note and sort settings are checked against their
 * enumerations. The address, electronic address and phone flag strings, when non-empty, must parse
 * as the matching flags enums. The criteria's scope, entity type, contact id, company id and
 * folder id are then checked, and contact and company ids must also have a known class type.
 */
using System;
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindContactsImpl;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindContactsTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var requestData = parameters.SearchCriteria;
            if (requestData == null)
            {
                MissingArgumentException.Throw("ServerContactSearchCriteria");
            }

            //Check for valid UserFirmPreferenceIndicator
            if (parameters.ReturnOptions != null)
            {
                // Each enumerated option is optional and reported under its field name; both
                // additional field settings use AdditionalFieldTypeIndicator.
                ValidateEnumeratedTypeArgument<UserFirmPreferenceIndicator>(parameters.ReturnOptions.UserFirmPreference, "UserFirmPreference", RequiredIndicator.Optional);

                //Check for valid IncludeAdditionalFields
                ValidateEnumeratedTypeArgument<AdditionalFieldTypeIndicator>(parameters.ReturnOptions.IncludeAdditionalFields, "IncludeAdditionalFields", RequiredIndicator.Optional);

                //Check for valid IncludeAdditionalFieldDefinitions
                ValidateEnumeratedTypeArgument<AdditionalFieldTypeIndicator>(parameters.ReturnOptions.IncludeAdditionalFieldDefinitions, "IncludeAdditionalFieldDefinitions", RequiredIndicator.Optional);

                //Check for valid IncludeNotes
                ValidateEnumeratedTypeArgument<NoteTypeIndicator>(parameters.ReturnOptions.IncludeNotes, "IncludeNotes", RequiredIndicator.Optional);

                this.ValidateSortContext<ContactSortFields>(parameters.ReturnOptions.SortContext);

                // A null or empty flag string skips the check. Enum.Parse accepts one member name,
                // a comma-separated list of names for a flags enum, or a numeric string. Its
                // result is discarded, because the call only tests the form of the string.
                if (!String.IsNullOrEmpty(parameters.ReturnOptions.AddressFlags))
                {
                    try
                    {
                        Enum.Parse(typeof(AddressFlags), parameters.ReturnOptions.AddressFlags);
                    }
                    catch
                    {
                        // Any failure to parse, whatever the exception, is reported as an invalid
                        // argument under the full return option path.
                        InvalidArgumentException.Throw("ServerContactReturnOptions.AddressFlags");
                    }
                }

                if (!String.IsNullOrEmpty(parameters.ReturnOptions.ElectronicAddressFlags))
                {
                    try
                    {
                        Enum.Parse(typeof(ElectronicAddressFlags), parameters.ReturnOptions.ElectronicAddressFlags);
                    }
                    catch
                    {
                        InvalidArgumentException.Throw("ServerContactReturnOptions.ElectronicAddressFlags");
                    }
                }

                if (!String.IsNullOrEmpty(parameters.ReturnOptions.PhoneFlags))
                {
                    try
                    {
                        Enum.Parse(typeof(PhoneFlags), parameters.ReturnOptions.PhoneFlags);
                    }
                    catch
                    {
                        InvalidArgumentException.Throw("ServerContactReturnOptions.PhoneFlags");
                    }
                }
            }

            UserFirmScopeIndicator scope;
            bool scopeIsPopMatter;
            // The scope is reported under the name ScopeIndicator rather than under its field
            // name, UserFirmScope.
            ValidateEnumeratedTypeArgument(requestData.UserFirmScope, "ScopeIndicator", RequiredIndicator.Optional, out scope, out scopeIsPopMatter);

            //Check for valid ContactEntityType
            ValidateEnumeratedTypeArgument<ContactEntityTypeIndicator>(requestData.ContactEntityType, "ContactEntityType", RequiredIndicator.Optional);

            //Check for valid contact id;
            var id = ValidateDomainIdArgument(requestData.Id, "ContactId", DomainId.IdType.Contact, RequiredIndicator.Optional);
            // A contact id that passes the Contact kind check is still rejected unless its class
            // type is a known one; a null result skips this test.
            if (id != null && !DomainId.DomainIdClassType.IsKnownType(id.ClassType))
            {
                InvalidArgumentException.Throw("ContactId");
            }

            //Check for valid Company id;
            var cid = ValidateDomainIdArgument(requestData.CompanyId, "CompanyId", DomainId.IdType.Contact, RequiredIndicator.Optional);
            // CompanyId gets the same two-step check, and a failing class type is reported as
            // CompanyId.
            if (cid != null && !DomainId.DomainIdClassType.IsKnownType(cid.ClassType))
            {
                InvalidArgumentException.Throw("CompanyId");
            }
           
           //Check for valid  FolderId
            ValidateDomainIdArgument(requestData.FolderId, "ContactQueryFields.FolderId", DomainId.IdType.FolderClass, RequiredIndicator.Optional);
        }
    }
    
}

/*
 * Finds contacts by email address through the contact director and returns the contacts, the
 * matched emails with their contact ids, paging state and extra field definitions. Execute
 * converts each optional transport option into its model form and passes null when an option is
 * absent. The search criteria always go through TranslateCriteria, which resolves the scope and
 * entity type strings into enumerations. After the director call, each part of the result is
 * translated only when present, and a performance entry is logged just before returning.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.Core.Controllers;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object;
using ContactReturnOptionsData = ZalsaRen.InterAction.API.Transport.Requests.ContactReturnOptionsData;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class FindContactsByEmailImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<
        FindContactsByEmailImpl.Parameters, FindContactsByEmailResponse>
    {
        public class Parameters : BaseRequest
        {
            public ContactSearchByEmailCriteriaData Criteria { get; set; }
            public ContactReturnOptionsData ReturnOptions { get; set; }
            public PageContextData PagingOptions { get; set; }

            /// <summary>
            /// Builds a text description of the request from its three option objects, each
            /// labelled with its property name, through the two-argument Append extension on
            /// StringBuilder.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(Criteria, "Criteria");
                sb.Append(ReturnOptions, "ReturnOptions");
                sb.Append(PagingOptions, "PagingOptions");

                return sb.ToString();
            }
        }

        public FindContactsByEmailResponse Execute(string token, Parameters request)
        {
            FindContactsByEmailResponse response = new FindContactsByEmailResponse();

            Initialize(token, request.RequestId);

            ContactDirector contactDirector = RequestContext.Directors.ContactDirector;

            ContactSearchByEmailCriteriaModel criteria = TranslateCriteria(request.Criteria);
            // Return options, sort and paging are each optional; a missing part reaches the
            // director as a null model.
            ContactReturnOptionsModel returnOptions = request.ReturnOptions != null ? new ContactReturnOptionsModel(request.ReturnOptions) : null;
            // A sort model is built only when ReturnOptions and its SortContext are both set, so a
            // sort cannot be requested without return options.
            SortModel<ContactSortFields> sortContext = request.ReturnOptions != null && request.ReturnOptions.SortContext != null ? new SortModel<ContactSortFields>(request.ReturnOptions.SortContext) : null;
            PagingOptionsModel pagingOptions = request.PagingOptions != null ? new PagingOptionsModel(request.PagingOptions) : null;

            ContactDirector.FindContactsByEmailResult result = contactDirector.FindContactsByEmail(criteria, returnOptions, pagingOptions, sortContext);

            response.TotalCount = result.TotalCount;

            if (result.Contacts != null)
            {
                ContactDataTranslator translator = new ContactDataTranslator();
                response.Contacts = translator.TranslateToTransportList<ContactModel, ContactData>(result.Contacts);
            }

            // Each matched email entry maps one address key to its contact ids, which are turned
            // into strings. For example, an entry for one address with two ids gives one
            // MatchedEmailData holding two id strings.
            if (result.MatchedEmails != null)
            {
                response.MatchedEmails = new List<Transport.Objects.MatchedEmailData>();
                foreach (var entry in result.MatchedEmails)
                {
                    response.MatchedEmails.Add(new Transport.Objects.MatchedEmailData
                    {
                        Email = entry.Key,
                        ContactIds = entry.Value.Select(contactId => contactId.ToString()).ToList()
                    });
                }
            }

            response.HasNextPage = result.HasNextPage;

            if (result.AdditionalFieldDefinitions != null)
            {
                response.AdditionalFieldDefinitions = Core.Translators.ServerObjectTranslator.TranslateToTransportList(result.AdditionalFieldDefinitions);
            }

            // Performance history is logged only on the success path; an exception thrown earlier
            // in Execute skips this call.
            LogPerformanceHistory();
            return response;
        }

        /// <summary>
        /// Copies the email addresses unchanged and parses the two indicator strings through
        /// ExtensibleEnum. An unrecognised value is reported through
        /// InvalidArgumentEnumeratedValueException, which names the field and its enumeration type.
        /// </summary>
        private static ContactSearchByEmailCriteriaModel TranslateCriteria(ContactSearchByEmailCriteriaData criteria)
        {
            ContactSearchByEmailCriteriaModel modelCriteria = new ContactSearchByEmailCriteriaModel
            {
                EmailAddresses = criteria.EmailAddresses
            };

            if (!string.IsNullOrEmpty(criteria.UserFirmScope))
            {
                var extendedEnum = new ExtensibleEnum<UserFirmScopeIndicator>(criteria.UserFirmScope);
                UserFirmScopeIndicator userFirmScope;
                if (extendedEnum.TryParse(out userFirmScope))
                {
                    modelCriteria.UserFirmScope = userFirmScope;
                }
                else
                {
                    InvalidArgumentEnumeratedValueException.Throw("UserFirmScope", typeof(UserFirmScopeIndicator));
                }
            }
            else
            {
                // A null or empty scope defaults to the User indicator.
                modelCriteria.UserFirmScope = UserFirmScopeIndicator.User;
            }

            // Unlike the scope, an empty entity type gets no default, and the model property keeps
            // whatever value it starts with.
            if (!string.IsNullOrEmpty(criteria.ContactEntityType))
            {
                var extendedEnum = new ExtensibleEnum<ContactEntityTypeIndicator>(criteria.ContactEntityType);
                ContactEntityTypeIndicator contactEntityType;
                if (extendedEnum.TryParse(out contactEntityType))
                {
                    modelCriteria.ContactEntityType = contactEntityType;
                }
                else
                {
                    InvalidArgumentEnumeratedValueException.Throw("ContactEntityType",
                        typeof(ContactEntityTypeIndicator));
                }
            }

            return modelCriteria;
        }
    }
}

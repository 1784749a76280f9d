/*
 * Lists phone types. Execute initializes with the token and request id, builds a criteria model
 * from the request, and asks the phone-type director for a list of phone-type models. It hands
 * that list to BuildTransportObject, which translates each model into a transport item.
 */
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Transport.Requests;

    public class FindPhoneTypesImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<FindPhoneTypesImpl.Parameters, FindPhoneTypesResponse>
    {
        #region Params

        public class Parameters : BaseRequest
        {
            public PhoneTypeSearchCriteriaData SearchCriteria { get; set; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The request argument is named parameters here. parameters.RequestId is dereferenced
        /// immediately, so a null argument fails before any lookup.
        /// </summary>
        public FindPhoneTypesResponse Execute(string token, Parameters parameters)
        {
            Initialize(token, parameters.RequestId);

            var criteria = new PhoneTypeSearchCriteriaModel(parameters.SearchCriteria);

            var listOfPhoneTypes = RequestContext.Directors.PhoneTypeDirector.FindPhoneTypes(criteria);

            return BuildTransportObject(listOfPhoneTypes);
        }

        #endregion

        #region Private Methods

        private FindPhoneTypesResponse BuildTransportObject(IList<PhoneTypeModel> listOfPhoneTypes)
        {
            FindPhoneTypesResponse response = new FindPhoneTypesResponse();

            // A null list leaves PhoneTypes unset, while an empty list yields a new empty
            // PhoneTypes list. For example, three models produce three translated items in the
            // same order.
            if (listOfPhoneTypes != null)
            {
                response.PhoneTypes = new List<PhoneTypeData>();
                foreach(var phoneType in listOfPhoneTypes)
                {
                    response.PhoneTypes.Add(
                        ServerObjectTranslator.Translate(phoneType)
                        );
                }
            }

            return response;
        }

        #endregion
    }
}

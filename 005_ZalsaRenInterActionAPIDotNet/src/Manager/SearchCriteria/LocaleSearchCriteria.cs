/*
 * Locale query made of a search option and a firm contact id, both turned into strings for the
 * transport request.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class LocaleSearchCriteria : SearchCriteria<LocaleSearchCriteriaData>
    {
        /// <summary>
        /// Gets or sets Search Option
        /// </summary>
        public LocaleSearchOption SearchOption { get; set; }

        /// <summary>
        /// Gets or sets the firm contact id
        /// </summary>
        public DomainId FirmContactId { get; set; }

        protected override void PopulateTransportQueryFields(LocaleSearchCriteriaData transportQueryFields)
        {
            // SearchOption is a non-nullable enum, so Convert.ToString yields a member name, or
            // its number for an undefined value.
            transportQueryFields.SearchOption = Convert.ToString(SearchOption);
            transportQueryFields.FirmContactId = GetValueAsString(FirmContactId);
        }
    }
}

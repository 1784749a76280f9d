/*
 * Carries contact-alert search options and copies them onto the transport request object when the
 * base class asks for query fields. The two nullable flags pass through unchanged, so null reaches
 * the transport as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ContactAlertSearchCriteria : SearchCriteria<ContactAlertSearchCriteriaData>
    {
        #region Query Properties

        public Boolean? UsePreferredContactAlertDateRange { get; set; }

        public Boolean? UsePreferredActivityTypeIds { get; set; }

        public SimpleDateRange ContactAlertDateRange { get; set; }

        public List<DomainId> ActivityTypeIds { get; set; }

        #endregion

        protected override void PopulateTransportQueryFields(ContactAlertSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.UsePreferredContactAlertDateRange = UsePreferredContactAlertDateRange;
            transportQueryFields.UsePreferredActivityTypeIds = UsePreferredActivityTypeIds;
            // A null list leaves the transport's ActivityTypeIds untouched; otherwise each
            // DomainId becomes its ToString form, in the same order.
            if (ActivityTypeIds != null)
            {
                transportQueryFields.ActivityTypeIds =
                ActivityTypeIds.Select(typeId => typeId.ToString()).ToList();
            }

            // Converting the date range is left to the base BuildDateRangeTransport helper.
            transportQueryFields.ContactAlertDateRange = BuildDateRangeTransport(ContactAlertDateRange);
        }
    }
}

/*
 * Abstract base for search criteria: BuildTransportQueryFields creates a fresh transport object
 * and then lets the subclass fill it, and ToString renders that built object. Shared helpers
 * convert domain objects and date ranges into transport values.
 */
using System;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	public abstract class SearchCriteria<TransportObject> where TransportObject : new()
	{
        protected string GetValueAsString(Object value)
        {
            // A domain object is sent as its Id string, and one with a null Id gives null, as does
            // a null value; anything else uses ToString.
            if (value is DomainObject)
            {
                DomainObject objID = (DomainObject)value;
                if (objID.Id != null)
                {
                    return ((DomainObject)value).Id.ToString();
                }
            }
            else if (value != null)
            {
                return value.ToString();
            }

            return null;
        }

		internal TransportObject BuildTransportQueryFields()
		{
			// Creation comes before population, so a subclass can override
			// CreateTransportQueryObject to pre-fill fields that PopulateTransportQueryFields then
			// adds to.
			TransportObject transportQueryFields = CreateTransportQueryObject();
			PopulateTransportQueryFields(transportQueryFields);

            return transportQueryFields;
		}

		protected virtual TransportObject CreateTransportQueryObject()
		{
			TransportObject transportQueryFields = default(TransportObject) != null ? new TransportObject() : new TransportObject();
			return transportQueryFields;
		}

		protected abstract void PopulateTransportQueryFields(TransportObject transportQueryFields);

        protected SimpleDateRangeData BuildDateRangeTransport(SimpleDateRange dateRange)
        {
            SimpleDateRangeData simpleDateRange = null;
            // A null range yields null. Each missing bound becomes a null string, while a present
            // bound is passed through GlobalDateTime.CreateUnspecifiedDateTime and formatted with
            // ToString.
            if (dateRange != null)
            {
                simpleDateRange = new SimpleDateRangeData()
                    {
                        FromDate = dateRange.FromDate == null ? null : GlobalDateTime.CreateUnspecifiedDateTime(dateRange.FromDate.Value).ToString(),
                        ToDate = dateRange.ToDate == null ? null : GlobalDateTime.CreateUnspecifiedDateTime(dateRange.ToDate.Value).ToString(),
                    };
            }

            return simpleDateRange;
        }

        public override String ToString()
        {
            return BuildTransportQueryFields().ToString();
        }
	}
}

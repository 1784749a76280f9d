/*
 * Turns project forecast criteria into transport query fields and restores the search expression
 * from them. Dates are written as strings in the GlobalDate format, the unit of measure is sent by
 * its Id, and the search expression travels in its string form. PopulateFromTransportQueryFields
 * parses that string back through CompoundSearchExpression with a project expression creator. Only
 * the search expression is read back; the dates, flags and unit of measure are not.
 */
using System;

using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.UnitsOfMeasure;
using ZalsaRen.InterAction.API.DotNet.Manager;
using ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.AdvancedSearch.SearchOptions;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
	internal class RawProjectForecastSearchCriteria : SearchCriteria<ProjectForecastSearchCriteriaData>
	{
        public ISearchExpression SearchExpression {get; set;}

        public DateTime? StartDate {get; set;}
        public DateTime? EndDate {get; set;}
        public bool? IncludeOnHoldProjects {get; set;}
        public bool? IncludeRestrictedProjects {get; set;}
        public UnitOfMeasure RequiredUnitOfMeasure {get; set;}
        
		protected override void PopulateTransportQueryFields(ProjectForecastSearchCriteriaData transportQueryFields)
		{
            // An unset date leaves the matching transport field untouched instead of sending an
            // empty string.
            if(this.StartDate.HasValue) transportQueryFields.StartDate = this.StartDate.Value.ToString(GlobalDate.FormatString);
            if(this.EndDate.HasValue) transportQueryFields.EndDate = this.EndDate.Value.ToString(GlobalDate.FormatString);
            transportQueryFields.IncludeOnHoldProjects = this.IncludeOnHoldProjects;
            transportQueryFields.IncludeRestrictedProjects = this.IncludeRestrictedProjects;
            // RequiredUnitOfMeasure must be assigned before this runs, since its Id is read
            // without a null check.
            transportQueryFields.RequiredUnitOfMeasure = this.RequiredUnitOfMeasure.Id.ToString();

            if(SearchExpression != null) transportQueryFields.ServerCompoundSearchExpression = this.SearchExpression.ToString();
            // Project search options are always sent as a new default object, whatever this
            // instance holds.
            transportQueryFields.ServerProjectSearchOptions = new ProjectAdvancedSearchOptionsData();
		}
        
        public void PopulateFromTransportQueryFields(ProjectForecastSearchCriteriaData transportQueryFields)
        {
           this.SearchExpression = BuildSearchExpression(transportQueryFields.ServerCompoundSearchExpression);
        }

        private ISearchExpression BuildSearchExpression(string SearchExpression)
        {
            return CompoundSearchExpression.Parse(SearchExpression, new ProjectSearchExpressionCreator());    
        }
        
	}

}

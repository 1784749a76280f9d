/*
 * Keeps forecast query options in one RawProjectForecastSearchCriteria instance. Every public
 * property reads and writes straight through to it, so there is no separate copy to keep in step.
 * Unlike the other criteria here, it does not derive from SearchCriteria. Instead, its two
 * internal methods swap in or hand out that same raw object.
 */
using System;
using ZalsaRen.InterAction.API.Common.AdvancedSearch;
using ZalsaRen.InterAction.API.DotNet.Domain.UnitsOfMeasure;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public abstract class ProjectForecastSearchCriteria
    {
        #region Properties

        public ISearchExpression SearchExpression
        {
            get { return m_RawSearchCriteria.SearchExpression; }
            set { m_RawSearchCriteria.SearchExpression = value; }
        }

        public DateTime? StartDate
        {
            get { return m_RawSearchCriteria.StartDate; }
            set { m_RawSearchCriteria.StartDate = value; }
        }

        public DateTime? EndDate
        {
            get { return m_RawSearchCriteria.EndDate; }
            set { m_RawSearchCriteria.EndDate = value; }
        }

        public bool? IncludeOnHoldProjects
        {
            get { return m_RawSearchCriteria.IncludeOnHoldProjects; }
            set { m_RawSearchCriteria.IncludeOnHoldProjects = value; }
        }

        public bool? IncludeRestrictedProjects
        {
            get { return m_RawSearchCriteria.IncludeRestrictedProjects; }
            set { m_RawSearchCriteria.IncludeRestrictedProjects = value; }
        }

        public UnitOfMeasure RequiredUnitOfMeasure
        {
            get { return m_RawSearchCriteria.RequiredUnitOfMeasure; }
            set { m_RawSearchCriteria.RequiredUnitOfMeasure = value; }
        }

        #endregion

        #region Implementation

        public ProjectForecastSearchCriteria()
        {
            // Each instance starts with its own raw object, so the property accessors never meet
            // null unless BuildFromTransportObject is given null.
            m_RawSearchCriteria = new RawProjectForecastSearchCriteria();
        }

        private RawProjectForecastSearchCriteria m_RawSearchCriteria { get; set; }

        internal void BuildFromTransportObject(RawProjectForecastSearchCriteria rawProjectForecastSearchCriteria)
        {
            // Replaces the wrapped object by reference. Earlier property values are dropped, and
            // later setter calls change the object that was passed in.
            m_RawSearchCriteria = rawProjectForecastSearchCriteria;
        }

        internal RawProjectForecastSearchCriteria BuildTransportQueryFields()
        {
            // Returns the live object, not a snapshot, so setters called afterwards still alter
            // it.
            return m_RawSearchCriteria;
        }
        #endregion

    }
}

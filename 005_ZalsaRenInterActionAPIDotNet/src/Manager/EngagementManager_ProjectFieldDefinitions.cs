using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Exceptions;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Description: Methods in EngagementManager for Project Field Definition for Engagement.
    /// Utilized by both the Engagement Manager and Engagement Search Criteria classes.
    /// </summary>
    public partial class EngagementManager
    {
        /// <summary>
        /// Each item is upcast, so the count and order are kept and null entries stay null. A null
        /// list throws.
        /// </summary>
        internal IList<ProjectFieldDefinition> ConvertToProjectFieldDefinition(IList<EngagementFieldDefinition> listOfMatterFldDefn)
        {
            List<ProjectFieldDefinition> returnVal = new List<ProjectFieldDefinition>();
            foreach (EngagementFieldDefinition matterFldDefn in listOfMatterFldDefn)
            {
                returnVal.Add(matterFldDefn);
            }
            return returnVal;
        }

        // Converts project fields; any non Engagement project field becomes a null entry.
        internal IList<EngagementFieldDefinition> ConvertToEngagementFieldDefinitions(IList<ProjectFieldDefinition> listOfMatterFldDefn)
        {
            List<EngagementFieldDefinition> returnVal = new List<EngagementFieldDefinition>();
            foreach (ProjectFieldDefinition matterFldDefn in listOfMatterFldDefn)
            {
                // The `as` cast never throws; a mismatched type yields null instead, so the output
                // list is always the same length as the input.
                returnVal.Add(matterFldDefn as EngagementFieldDefinition);
            }
            return returnVal;
        }
    }
}

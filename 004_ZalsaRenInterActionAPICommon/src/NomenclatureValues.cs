/*
 * Shared DomainId constants for project nomenclature, nested as Domain.ProjectConstantCodes, so
 * callers write NomenclatureValues.Domain.ProjectConstantCodes.Forecast and the like. Each field
 * is static readonly, so a single instance per code is created once and then reused.
 */
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// Ids of the project nomenclature values that the tokens name.
    /// </summary>
    public static class NomenclatureValues
    {
        public static class Domain
        {
            public static class ProjectConstantCodes
            {
                /// <summary>
                /// The ids run from 1 to 10 in the listed order, one per field, and no value is
                /// repeated.
                /// </summary>
                public static readonly DomainId CloseDateGridHeading = new DomainId(1);
                public static readonly DomainId DistributionListAbbreviated = new DomainId(2);
                public static readonly DomainId DistributionListPlural = new DomainId(3);
                public static readonly DomainId DistributionListSingular = new DomainId(4);
                public static readonly DomainId Forecast = new DomainId(5);
                public static readonly DomainId MemberPlural = new DomainId(6);
                public static readonly DomainId MemberSingular = new DomainId(7);
                public static readonly DomainId NumberFormat = new DomainId(8);
                public static readonly DomainId ProbabilityAbbreviated = new DomainId(9);
                public static readonly DomainId RestrictedAccess = new DomainId(10);
            }
        }
    }
}

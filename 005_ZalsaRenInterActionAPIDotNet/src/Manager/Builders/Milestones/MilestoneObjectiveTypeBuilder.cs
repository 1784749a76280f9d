using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using System;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders.Milestones
{
    /// <summary>
    /// Defines methods of the MilestoneObjectiveTypeBuilder class.
    /// </summary>
    #region class MilestoneObjectiveTypeBuilder

    /// <summary>
    /// Builds MilestoneObjectiveTypeData transport objects from the MilestoneObjectiveType domain objects, and vice versa.
    /// </summary>
    internal class MilestoneObjectiveTypeBuilder : Builder, IBuilder<MilestoneObjectiveTypeData, MilestoneObjectiveType>
    {
        #region IBuilder<MilestoneObjectiveTypeData, MilestoneObjectiveType> Members

        #region public MilestoneObjectiveType BuildDomainObject(MilestoneObjectiveTypeData source)

        /// <summary>
        /// Converts the MilestoneObjectiveTypeData transport object to its corresponding MilestoneObjectiveType domain object.
        /// </summary>
        /// <param name="source">The transport object to convert.</param>
        /// <returns>The transport object as an MilestoneObjectiveType domain object.</returns>
        public MilestoneObjectiveType BuildDomainObject(MilestoneObjectiveTypeData source)
        {
            // Same loading bracket as the other builders, so assignments before MarkLoaded count
            // as loading.
            MilestoneObjectiveType milestoneObjectiveType = new MilestoneObjectiveType();
            milestoneObjectiveType.MarkLoading();

            // An empty or missing id leaves Id unset rather than making Parse fail.
            if (!String.IsNullOrEmpty(source.Id))
            {
                milestoneObjectiveType.Id = DomainId.Parse(source.Id);
            }

            milestoneObjectiveType.Name = source.Name;
            // A missing IsActive flag is read as active, so a type counts as inactive only when
            // the server sends false explicitly.
            milestoneObjectiveType.IsActive = source.IsActive ?? true;

            milestoneObjectiveType.MarkLoaded();

            return milestoneObjectiveType;
        }

        #endregion

        #region public MilestoneObjectiveTypeData BuildTransportObject(MilestoneObjectiveType source)

        /// <summary>
        /// Not supported for milestone objective types.
        /// </summary>
        /// <param name="source">The domain object to transform.</param>
        /// <returns>Never returns.</returns>
        public MilestoneObjectiveTypeData BuildTransportObject(MilestoneObjectiveType source)
        {
            // These types are only ever read, never sent back to the server.
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }

    #endregion
}

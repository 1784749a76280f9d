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
    /// Defines methods of the MilestonePriorityBuilder class.
    /// </summary>
    #region class: MilestonePriorityBuilder

    /// <summary>
    /// Builds MilestonePriorityData transport objects from the MilestonePriority domain objects, and vice versa.
    /// </summary>
    internal class MilestonePriorityBuilder : Builder, IBuilder<MilestonePriorityData, MilestonePriority>
    {
        #region IBuilder<MilestonePriorityData, MilestonePriority> Members

        #region public MilestonePriority BuildDomainObject(MilestonePriorityData source)

        /// <summary>
        /// Converts the MilestonePriorityData transport object to its corresponding MilestonePriority domain object.
        /// </summary>
        /// <param name="source">The transport object to convert.</param>
        /// <returns>The transport object as an MilestonePriority domain object.</returns>
        public MilestonePriority BuildDomainObject(MilestonePriorityData source)
        {
            MilestonePriority priority = new MilestonePriority();
            // Unlike the issue builder, the id is parsed with no empty check, before MarkLoading,
            // so every priority is expected to arrive with an id.
            priority.Id = DomainId.Parse(source.Id);
            priority.MarkLoading();

            priority.Name = source.Name;
            priority.Description = source.Description;

            // The parent milestone type is attached as a ghost built from its id alone.
            priority.MilestoneType = this.BuildGhost<MilestoneType>(source.MilestoneTypeId);

            priority.MarkLoaded();

            return priority;
        }

        #endregion

        #region public MilestonePriorityData BuildTransportObject(MilestonePriority source)

        /// <summary>
        /// Not supported for milestone priorities.
        /// </summary>
        /// <param name="source">The domain object to transform.</param>
        /// <returns>Never returns.</returns>
        public MilestonePriorityData BuildTransportObject(MilestonePriority source)
        {
            // Priorities only travel from the server to the client.
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }

    #endregion
}

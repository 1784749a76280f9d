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
    /// Defines methods of the MilestoneStatusBuilder class.
    /// </summary>
    #region class: MilestoneStatusBuilder

    /// <summary>
    /// Builds MilestoneStatusData transport objects from the MilestoneStatus domain objects, and vice versa.
    /// </summary>
    internal class MilestoneStatusBuilder : Builder, IBuilder<MilestoneStatusData, MilestoneStatus>
    {
        #region IBuilder<MilestoneStatusData, MilestoneStatus> Members

        #region public MilestoneStatus BuildDomainObject(MilestoneStatusData source)

        /// <summary>
        /// Converts the MilestoneStatusData transport object to its corresponding MilestoneStatus domain object.
        /// </summary>
        /// <param name="source">The transport object to convert.</param>
        /// <returns>The transport object as an MilestoneStatus domain object.</returns>
        public MilestoneStatus BuildDomainObject(MilestoneStatusData source)
        {
            MilestoneStatus milestoneStatus = new MilestoneStatus();
            // The id is parsed with no empty check and is set before MarkLoading, so a status is
            // expected to always carry an id.
            milestoneStatus.Id = DomainId.Parse(source.Id);
            milestoneStatus.MarkLoading();

            milestoneStatus.Name = source.Name;
            milestoneStatus.Description = source.Description;

            // The milestone type is attached as a ghost that holds only its id.
            milestoneStatus.MilestoneType = this.BuildGhost<MilestoneType>(source.MilestoneTypeId);

            milestoneStatus.MarkLoaded();

            return milestoneStatus;
        }

        #endregion

        #region public MilestoneStatusData BuildTransportObject(MilestoneStatus source)

        /// <summary>
        /// Not supported for milestone statuses.
        /// </summary>
        /// <param name="source">The domain object to transform.</param>
        /// <returns>Never returns.</returns>
        public MilestoneStatusData BuildTransportObject(MilestoneStatus source)
        {
            // Statuses only travel from the server to the client.
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }

    #endregion
}

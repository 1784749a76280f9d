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
    /// Defines methods of the MilestoneTypeBuilder class.
    /// </summary>
    #region class MilestoneTypeBuilder

    /// <summary>
    /// Builds MilestoneTypeData transport objects from the MilestoneType domain objects, and vice versa.
    /// </summary>
    internal class MilestoneTypeBuilder : Builder, IBuilder<MilestoneTypeData, MilestoneType>
    {
        #region IBuilder<MilestoneTypeData, MilestoneType> Members

        #region public MilestoneType BuildDomainObject(MilestoneTypeData source)

        /// <summary>
        /// Converts the MilestoneTypeData transport object to its corresponding MilestoneType domain object.
        /// </summary>
        /// <param name="source">The transport object to convert.</param>
        /// <returns>The transport object as an MilestoneType domain object.</returns>
        public MilestoneType BuildDomainObject(MilestoneTypeData source)
        {
            MilestoneType type = new MilestoneType();
            // The id is parsed with no empty check, so a type is expected to always arrive with an
            // id.
            type.Id = DomainId.Parse(source.Id);
            type.MarkLoading();

            type.Name = source.Name;
            type.Description = source.Description;

            type.MarkLoaded();

            return type;
        }

        #endregion

        #region public MilestoneTypeData BuildTransportObject(MilestoneType source)

        /// <summary>
        /// Not supported for milestone types.
        /// </summary>
        /// <param name="source">The domain object to transform.</param>
        /// <returns>Never returns.</returns>
        public MilestoneTypeData BuildTransportObject(MilestoneType source)
        {
            // Milestone types only travel from the server to the client.
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }

    #endregion
}

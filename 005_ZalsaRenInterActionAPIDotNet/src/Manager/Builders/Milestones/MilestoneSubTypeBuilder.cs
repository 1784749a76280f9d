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
    /// Defines methods of the MilestoneSubTypeBuilder class.
    /// </summary>
    #region class MilestoneSubTypeBuilder

    /// <summary>
    /// Builds MilestoneSubTypeData transport objects from the MilestoneSubType domain objects, and vice versa.
    /// </summary>
    internal class MilestoneSubTypeBuilder : Builder, IBuilder<MilestoneSubTypeData, MilestoneSubType>
    {
        #region IBuilder<MilestoneSubTypeData, MilestoneSubType> Members

        #region public MilestoneSubType BuildDomainObject(MilestoneSubTypeData source)

        /// <summary>
        /// Converts the MilestoneSubTypeData transport object to its corresponding MilestoneSubType domain object.
        /// </summary>
        /// <param name="source">The transport object to convert.</param>
        /// <returns>The transport object as an MilestoneSubType domain object.</returns>
        public MilestoneSubType BuildDomainObject(MilestoneSubTypeData source)
        {
            MilestoneSubType subType = new MilestoneSubType();
            // The id is required here; it is parsed with no empty check, before loading starts.
            subType.Id = DomainId.Parse(source.Id);
            subType.MarkLoading();

            subType.Name = source.Name;
            subType.PluralName = source.PluralName;
            subType.Description = source.Description;
            // The owning milestone type is attached as a ghost holding only its id.
            subType.MilestoneType = this.BuildGhost<MilestoneType>(source.MilestoneTypeId);

            subType.MarkLoaded();

            return subType;
        }

        #endregion

        #region public MilestoneSubTypeData BuildTransportObject(MilestoneSubType source)

        /// <summary>
        /// Not supported for milestone sub types.
        /// </summary>
        /// <param name="source">The domain object to transform.</param>
        /// <returns>Never returns.</returns>
        public MilestoneSubTypeData BuildTransportObject(MilestoneSubType source)
        {
            // Sub types only travel from the server to the client.
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }

    #endregion
}

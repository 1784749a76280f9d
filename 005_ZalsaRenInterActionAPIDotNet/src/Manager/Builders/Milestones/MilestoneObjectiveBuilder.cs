/*
 * Converts milestone objectives between the MilestoneObjectiveData transport form and the
 * MilestoneObjective domain object. Building the domain object copies the plain values, parses the
 * id and the data type, and turns the milestone and type ids into ghost objects, all between
 * MarkLoading and MarkLoaded. Building the transport object copies the values back, requires a
 * type that has an id, and sends the pending action as UpdateAction.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.Milestones;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;
using Interface.Foundation.Common;
using System;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders.Milestones
{
    /// <summary>
    /// This class can be used to build MilestoneObjective domain objects from
    /// their corresponding transport objects and vice versa.
    /// </summary>
    internal class MilestoneObjectiveBuilder : Builder, IBuilder<MilestoneObjectiveData, MilestoneObjective>
    {
        /// <summary>
        /// Build a MilestoneObjective object from transport
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public MilestoneObjective BuildDomainObject(MilestoneObjectiveData source)
        {
            MilestoneObjective destination = new MilestoneObjective();

            destination.MarkLoading();

            // An empty or null id leaves Id unset instead of failing in DomainId.Parse.
            if (!string.IsNullOrEmpty(source.Id))
            {
                destination.Id = DomainId.Parse(source.Id);
            }
            destination.Description      = source.Description;
            destination.ActualValue      = source.ActualValue;
            destination.TargetValue      = source.TargetValue;
            destination.ValueDataType    = ExtensibleEnum<MilestoneObjectiveValueDataType>.Parse(source.ValueDataType);

            // Only the ids travel; BuildGhost builds the related Milestone and Type objects from
            // them.
            destination.Milestone = BuildGhost<Milestone>(source.MilestoneId);
            destination.Type      = BuildGhost<MilestoneObjectiveType>(source.TypeId);

            destination.MarkLoaded();

            return destination;
        }


        /// <summary>
        /// Build a transport object for a MilestoneObjective
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public Transport.Objects.Milestones.MilestoneObjectiveData BuildTransportObject(MilestoneObjective source)
        {
            MilestoneObjectiveData destination = new MilestoneObjectiveData();

            if (source.Id != null)
            {
                destination.Id = source.Id.ToString();
            }

            destination.ActualValue      = source.ActualValue;
            destination.Description      = source.Description;
            destination.TargetValue      = source.TargetValue;
            destination.ValueDataType    = source.ValueDataType.ToString();

            // A missing Type or Type id throws before TypeId is written, so no transport object is
            // returned.
            if ( source.Type == null || source.Type.Id == null )
            {
                throw new InvalidOperationException( "MilestoneObjective has an invalid Type property" );
            }
            destination.TypeId           = source.Type.Id.ToString();

            // UpdateAction carries the objective's PendingAction as a string. No milestone id is
            // set on the transport object.
            destination.UpdateAction     = source.PendingAction.ToString();

            return destination;
        }

    }
}

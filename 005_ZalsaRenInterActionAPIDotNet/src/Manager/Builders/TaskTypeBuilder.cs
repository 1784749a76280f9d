using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Task Type Builder
    /// </summary>
    internal class TaskTypeBuilder : Builder, IBuilder<TaskTypeData, TaskType>
    {
        /// <summary>
        /// This method builds domain object from transport object
        /// </summary>
        /// <param name="source">task type data object</param>
        /// <returns>Returns task type domain object</returns>
        public TaskType BuildDomainObject(TaskTypeData source)
        {
            TaskType taskType = new TaskType();

            // DomainId.Parse is given the Id without a null check, so a task type without an id
            // depends on Parse accepting it.
            taskType.Id = DomainId.Parse(source.Id);
            taskType.MarkLoading();
            taskType.Name = source.Name;
            taskType.Description = source.Description;
            taskType.ExpirationDays = source.ExpirationDays;
            taskType.IsExpirationOverridable = source.IsExpirationOverridable;
            taskType.IsActive = source.IsActive;
            // Only the group id is known here, so the group is a placeholder built from that id
            // rather than a fully loaded object.
            taskType.TaskGroup = BuildGhost<TaskGroup>(source.TaskGroupId);
            taskType.MarkLoaded();

            return taskType;
        }

        ///<summary>
        ///Building a transport object from a task type is not supported
        ///</summary>
        ///<param name="source">task type domain object</param>
        ///<returns>Never returns</returns>
        public TaskTypeData BuildTransportObject(TaskType source)
        {
            // Task types are read-only from this client; converting back always throws
            // NotSupportedException.
            throw new System.NotSupportedException();
        }
    }
}

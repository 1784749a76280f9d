using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Task Priority Builder
    /// </summary>
    internal class TaskPriorityBuilder : Builder, IBuilder<TaskPriorityData, TaskPriority>
    {
        /// <summary>
        ///This method builds domain object from transport object
        /// </summary>
        /// <param name="source">task priority data object</param>
        /// <returns>Returns task priority domain object</returns>
        public TaskPriority BuildDomainObject(TaskPriorityData source)
        {
            // Id is set before MarkLoading, and the remaining fields between MarkLoading and
            // MarkLoaded, so they are recorded as loaded values rather than edits.
            var taskType = new TaskPriority();
            taskType.Id = DomainId.Parse(source.Id);
            taskType.MarkLoading();
            taskType.Name = source.Name;
            taskType.IsOutOfBox = source.IsOutOfBox;
            taskType.MarkLoaded();

            return taskType;
        }

        ///<summary>
        ///Building a transport object from a task priority is not supported
        ///</summary>
        ///<param name="source">task priority domain object</param>
        ///<returns>Never returns</returns>
        public TaskPriorityData BuildTransportObject(TaskPriority source)
        {
            // Priorities are read-only from this client; any attempt to convert back throws
            // NotSupportedException.
            throw new System.NotSupportedException();
        }
    }
}

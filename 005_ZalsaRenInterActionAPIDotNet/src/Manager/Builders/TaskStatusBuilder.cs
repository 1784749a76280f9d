using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Task Status Builder
    /// </summary>
    internal class TaskStatusBuilder : Builder, IBuilder<TaskStatusData, TaskStatus>
    {
        /// <summary>
        ///This method builds domain object from transport object
        /// </summary>
        /// <param name="source">task status data object</param>
        /// <returns>Returns task status domain object</returns>
        public TaskStatus BuildDomainObject(TaskStatusData source)
        {
            // Id is set before MarkLoading; Name, Description and the out-of-box flag are set
            // while loading so they count as loaded values, not changes.
            var taskType = new TaskStatus();
            taskType.Id = DomainId.Parse(source.Id);
            taskType.MarkLoading();
            taskType.Name = source.Name;
            taskType.Description = source.Description;
            taskType.IsOutOfBox = source.OutOfBoxIndicator;
            taskType.MarkLoaded();

            return taskType;
        }

        ///<summary>
        ///Building a transport object from a task status is not supported
        ///</summary>
        ///<param name="source">task status domain object</param>
        ///<returns>Never returns</returns>
        public TaskStatusData BuildTransportObject(TaskStatus source)
        {
            // Statuses are read-only from this client; converting back always throws
            // NotSupportedException.
            throw new System.NotSupportedException();
        }
    }
}

using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Tasks;
using ZalsaRen.InterAction.API.Transport.Objects;
using System;
using System.Linq;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Defines methods of the TaskGroupBuilder class.
    /// </summary>
    #region class: TaskGroupBuilder

    /// <summary>
    /// Builds TaskGroupData transport objects from the TaskGroup domain objects, and vice versa.
    /// </summary>
    internal class TaskGroupBuilder : Builder, IBuilder<TaskGroupData, TaskGroup>
    {
        public TaskGroup BuildDomainObject(TaskGroupData source)
        {
            TaskGroup taskGroup = new TaskGroup();
            taskGroup.MarkLoading();
            // Here the id is set inside the loading bracket, and it is parsed with no empty check,
            // so a task group is expected to always carry an id.
            taskGroup.Id = DomainId.Parse(source.Id);
            taskGroup.Name = source.Name;
            taskGroup.MarkLoaded();
            return taskGroup;
        }

        public TaskGroupData BuildTransportObject(TaskGroup source)
        {
            // Task groups only travel from the server to the client.
            throw new NotImplementedException();
        }
    }

    #endregion
}

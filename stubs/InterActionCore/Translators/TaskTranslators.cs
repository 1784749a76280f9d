// Stands in for the core's ServerObjectTranslator, tasks and milestones: the 008 task and milestone
// objects to their core models and back, member by member, and the milestone look-ups.
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.Milestones;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static TaskModel Translate(TaskData data) => Map<TaskModel>(data);

        public static List<TaskData> TranslateToTransportList(List<TaskModel> tasks) => MapList<TaskData>(tasks);

        public static MilestoneModel Translate(MilestoneData data) => Map<MilestoneModel>(data);

        public static List<MilestoneData> TranslateToTransportList(List<MilestoneModel> milestones) => MapList<MilestoneData>(milestones);

        public static List<MilestoneTypeData> Translate(List<MilestoneTypeModel> types) => MapList<MilestoneTypeData>(types);

        public static List<MilestoneSubTypeData> Translate(List<MilestoneSubTypeModel> subTypes) => MapList<MilestoneSubTypeData>(subTypes);

        public static List<MilestoneStatusData> Translate(List<MilestoneStatusModel> statuses) => MapList<MilestoneStatusData>(statuses);

        public static List<MilestonePriorityData> Translate(List<MilestonePriorityModel> priorities) => MapList<MilestonePriorityData>(priorities);

        public static List<MilestoneObjectiveTypeData> Translate(List<MilestoneObjectiveTypeModel> types) => MapList<MilestoneObjectiveTypeData>(types);
    }
}

// Stands in for the core's MilestoneDirector: milestones held in memory by id, with their issues and
// objectives, so that what one call adds, updates or deletes the next one finds; and the milestone
// look-ups from the [MilestoneTypes], [MilestoneSubTypes], [MilestoneStatuses], [MilestonePriorities]
// and [MilestoneObjectiveTypes] sections of InterActionCore.data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Models.Milestones;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Transport.Objects.Milestones;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public MilestoneDirector MilestoneDirector => new MilestoneDirector(m_Request);
    }

    public class MilestoneDirector
    {
        internal static readonly ModelStore<MilestoneModel> Milestones = new ModelStore<MilestoneModel>(80000);

        /// <summary>Last id given to an issue or objective.</summary>
        private static int s_LastItemId = 90000;

        private readonly CoreRequest m_Request;

        public MilestoneDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindMilestonesResult
        {
            public List<MilestoneModel> Milestones { get; set; }
            public List<ProjectModel> MilestoneProjects { get; set; }
            public List<RelationshipModel> MilestoneRelationships { get; set; }
            public List<UserModel> MilestoneUsers { get; set; }
            public List<ContactModel> MilestoneContacts { get; set; }
            public List<MilestoneTypeModel> MilestoneTypes { get; set; }
            public List<MilestoneSubTypeModel> MilestoneSubTypes { get; set; }
            public List<MilestoneStatusModel> MilestoneStatuses { get; set; }
            public List<MilestonePriorityModel> MilestonePriorities { get; set; }
            public List<MilestoneModel> Parent { get; set; }
            public List<MilestoneModel> Children { get; set; }
            public int? TotalCount { get; set; }
            public bool HasNextPage { get; set; }
        }

        public class FindMilestoneTypesResult
        {
            public List<MilestoneTypeModel> MilestoneTypes { get; set; }
            public int? TotalCount { get; set; }
        }

        public class FindMilestoneSubTypesResult
        {
            public List<MilestoneSubTypeModel> MilestoneSubTypes { get; set; }
            public int? TotalCount { get; set; }
        }

        public class FindMilestoneStatusesResult
        {
            public List<MilestoneStatusModel> MilestoneStatuses { get; set; }
            public int? TotalCount { get; set; }
        }

        public class FindMilestonePriorityResult
        {
            public List<MilestonePriorityModel> MilestonePriorities { get; set; }
            public int? TotalCount { get; set; }
        }

        public class FindMilestoneObjectiveTypeResult
        {
            public List<MilestoneObjectiveTypeModel> MilestoneObjectiveTypes { get; set; }
            public int? TotalCount { get; set; }
        }

        /// <summary>Stores the milestone with ids for it and its issues and objectives; its look-ups and parent must exist.</summary>
        public void AddMilestone(MilestoneModel milestone)
        {
            Check(milestone);
            milestone.CreateId = milestone.LastEditId = m_Request.Session.UserIDAsDomainId.ToString();
            milestone.CreateDateTime = milestone.LastEditDateTime = DateTime.Now.ToString("s");
            milestone.UpdateAction = UpdateActionIndicator.DoNothing;
            milestone.Id = Milestones.Add(milestone);
            milestone.Issues = MergeIssues(null, milestone.Issues, milestone.Id, true);
            milestone.Objectives = MergeObjectives(null, milestone.Objectives, milestone.Id, true);
        }

        /// <summary>
        /// Takes the milestone's own fields when its action is Update, and adds, updates or deletes each issue
        /// and objective by its own action.
        /// </summary>
        public void UpdateMilestone(MilestoneModel milestone)
        {
            MilestoneModel stored = Milestones.Get(milestone.Id);
            if (stored == null)
            {
                InputIdNotFoundInDatabaseException.Throw("Milestone.Id", milestone.Id);
            }
            Check(milestone);
            MilestoneModel updated = milestone.UpdateAction == UpdateActionIndicator.Update ? milestone : stored;
            updated.Issues = MergeIssues(stored.Issues, milestone.Issues, stored.Id, false);
            updated.Objectives = MergeObjectives(stored.Objectives, milestone.Objectives, stored.Id, false);
            updated.CreateId = stored.CreateId;
            updated.CreateDateTime = stored.CreateDateTime;
            updated.LastEditId = m_Request.Session.UserIDAsDomainId.ToString();
            updated.LastEditDateTime = DateTime.Now.ToString("s");
            updated.UpdateAction = UpdateActionIndicator.DoNothing;
            Milestones.Put(stored.Id, updated);
        }

        public void DeleteMilestone(DomainId milestoneId)
        {
            if (!Milestones.Remove(milestoneId))
            {
                InputIdNotFoundInDatabaseException.Throw("MilestoneId", milestoneId);
            }
        }

        public FindMilestonesResult FindMilestones(MilestoneSearchCriteriaModel criteria, MilestoneReturnOptionsModel returnOptions, PagingOptionsModel pagingOptions, SortModel<MilestoneSortFields> sortContext)
        {
            IEnumerable<MilestoneModel> milestones = Milestones.All();
            if (criteria != null)
            {
                milestones = milestones.Where(m => (criteria.Id == null || criteria.Id.Equals(m.Id))
                    && (criteria.TypeId == null || criteria.TypeId.Equals(m.TypeId))
                    && (criteria.SubTypeId == null || criteria.SubTypeId.Equals(m.SubTypeId))
                    && (criteria.ProjectIds == null || criteria.ProjectIds.Count == 0 || criteria.ProjectIds.Intersect(m.RegardedProjectIds ?? new List<DomainId>()).Any()));
            }
            List<MilestoneModel> found = sortContext != null ? sortContext.Sort(milestones) : milestones.OrderBy(m => m.DueDate).ThenBy(m => m.Name).ToList();
            bool hasNextPage = false;
            if (pagingOptions != null)
            {
                pagingOptions.FillInDefaultValues(m_Request);
            }
            List<MilestoneModel> page = pagingOptions != null ? pagingOptions.PageItems(found, out hasNextPage) : found;

            Func<bool?, bool> wanted = flag => flag == true;
            Func<Func<MilestoneModel, IEnumerable<DomainId>>, List<DomainId>> ids = select => page.SelectMany(m => select(m) ?? new List<DomainId>()).Where(id => id != null).Distinct().ToList();
            var users = m_Request.Directors.UserDirector;
            return new FindMilestonesResult
            {
                Milestones = page,
                MilestoneProjects = wanted(returnOptions.IncludeRegardedProjects) ? ids(m => m.RegardedProjectIds).Select(ProjectDirector.Projects.Get).Where(p => p != null).ToList() : new List<ProjectModel>(),
                MilestoneRelationships = wanted(returnOptions.IncludeRegardedRelationships)
                    ? page.SelectMany(m => m.RegardedRelationships ?? new List<MilestoneRelationshipInformationData>()).Select(r => new RelationshipModel
                    {
                        Id = string.IsNullOrEmpty(r.RelationshipId) ? null : DomainId.Parse(r.RelationshipId),
                        ContactId = string.IsNullOrEmpty(r.ContactId) ? null : DomainId.Parse(r.ContactId),
                        RelatedContactId = string.IsNullOrEmpty(r.RelatedContactId) ? null : DomainId.Parse(r.RelatedContactId)
                    }).ToList()
                    : new List<RelationshipModel>(),
                MilestoneUsers = wanted(returnOptions.IncludeAssignedTo) ? ids(m => m.AssignedToIds).Select(users.FindUserById).Where(u => u != null).ToList() : new List<UserModel>(),
                MilestoneContacts = wanted(returnOptions.IncludeAssociatedContacts) ? ids(m => m.AssociatedContactIds).Select(ContactDirector.Contacts.Get).Where(c => c != null).ToList() : new List<ContactModel>(),
                MilestoneTypes = FindMilestoneTypes(null).MilestoneTypes.Where(x => wanted(returnOptions.IncludeMilestoneTypes) && page.Any(m => x.Id.Equals(m.TypeId))).ToList(),
                MilestoneSubTypes = FindMilestoneSubTypes(null).MilestoneSubTypes.Where(x => wanted(returnOptions.IncludeMilestoneSubTypes) && page.Any(m => x.Id.Equals(m.SubTypeId))).ToList(),
                MilestoneStatuses = FindMilestoneStatuses(null).MilestoneStatuses.Where(x => wanted(returnOptions.IncludeMilestoneStatuses) && page.Any(m => x.Id.Equals(m.StatusId))).ToList(),
                MilestonePriorities = FindMilestonePriorities(null).MilestonePriorities.Where(x => wanted(returnOptions.IncludeMilestonePriorities) && page.Any(m => x.Id.Equals(m.PriorityId))).ToList(),
                Parent = wanted(returnOptions.IncludeParent) ? ids(m => new[] { m.ParentMilestoneId }).Select(Milestones.Get).Where(m => m != null).ToList() : new List<MilestoneModel>(),
                Children = wanted(returnOptions.IncludeChildren)
                    ? Milestones.All().Where(c => page.Any(m => m.Id.Equals(c.ParentMilestoneId) || (m.ChildrenMilestoneIds ?? new List<DomainId>()).Contains(c.Id))).ToList()
                    : new List<MilestoneModel>(),
                TotalCount = found.Count,
                HasNextPage = hasNextPage
            };
        }

        /// <summary>Rows "id = name, description, out of box".</summary>
        public FindMilestoneTypesResult FindMilestoneTypes(MilestoneTypeSearchCriteriaModel criteria)
        {
            var types = Rows("MilestoneTypes").Select(r => new MilestoneTypeModel { Id = DomainId.Parse(r[0]), Name = r[1], Description = r[2], IsOutOfBox = bool.Parse(r[3]) }).ToList();
            return new FindMilestoneTypesResult { MilestoneTypes = types, TotalCount = types.Count };
        }

        /// <summary>Rows "id = milestone type id, name, plural name, description, out of box".</summary>
        public FindMilestoneSubTypesResult FindMilestoneSubTypes(MilestoneSubTypeSearchCriteriaModel criteria)
        {
            var subTypes = Rows("MilestoneSubTypes").Select(r => new MilestoneSubTypeModel
            {
                Id = DomainId.Parse(r[0]), MilestoneTypeId = DomainId.Parse(r[1]), Name = r[2], PluralName = r[3], Description = r[4], IsOutOfBox = bool.Parse(r[5])
            }).ToList();
            return new FindMilestoneSubTypesResult { MilestoneSubTypes = subTypes, TotalCount = subTypes.Count };
        }

        /// <summary>Rows "id = milestone type id, name, description, out of box".</summary>
        public FindMilestoneStatusesResult FindMilestoneStatuses(MilestoneStatusSearchCriteriaModel criteria)
        {
            var statuses = Rows("MilestoneStatuses").Select(r => new MilestoneStatusModel
            {
                Id = DomainId.Parse(r[0]), MilestoneTypeId = DomainId.Parse(r[1]), Name = r[2], Description = r[3], IsOutOfBox = bool.Parse(r[4])
            }).ToList();
            return new FindMilestoneStatusesResult { MilestoneStatuses = statuses, TotalCount = statuses.Count };
        }

        /// <summary>Rows "id = milestone type id, name, description, out of box (1 or 0)".</summary>
        public FindMilestonePriorityResult FindMilestonePriorities(MilestonePrioritySearchCriteriaModel criteria)
        {
            var priorities = Rows("MilestonePriorities").Select(r => new MilestonePriorityModel
            {
                Id = DomainId.Parse(r[0]), MilestoneTypeId = DomainId.Parse(r[1]), Name = r[2], Description = r[3], OutOfBoxIndicator = short.Parse(r[4])
            }).ToList();
            return new FindMilestonePriorityResult { MilestonePriorities = priorities, TotalCount = priorities.Count };
        }

        /// <summary>Rows "id = name, active".</summary>
        public FindMilestoneObjectiveTypeResult FindMilestoneObjectiveTypes()
        {
            var types = Rows("MilestoneObjectiveTypes").Select(r => new MilestoneObjectiveTypeModel { Id = DomainId.Parse(r[0]), Name = r[1], IsActive = bool.Parse(r[2]) }).ToList();
            return new FindMilestoneObjectiveTypeResult { MilestoneObjectiveTypes = types, TotalCount = types.Count };
        }

        /// <summary>The type, sub-type, status and priority must be rows of their look-ups, the parent a stored milestone.</summary>
        private void Check(MilestoneModel milestone)
        {
            var known = new[]
            {
                Tuple.Create("Milestone.TypeId", milestone.TypeId, FindMilestoneTypes(null).MilestoneTypes.Select(x => x.Id)),
                Tuple.Create("Milestone.SubTypeId", milestone.SubTypeId, FindMilestoneSubTypes(null).MilestoneSubTypes.Where(x => x.MilestoneTypeId.Equals(milestone.TypeId)).Select(x => x.Id)),
                Tuple.Create("Milestone.StatusId", milestone.StatusId, FindMilestoneStatuses(null).MilestoneStatuses.Where(x => x.MilestoneTypeId.Equals(milestone.TypeId)).Select(x => x.Id)),
                Tuple.Create("Milestone.PriorityId", milestone.PriorityId, FindMilestonePriorities(null).MilestonePriorities.Select(x => x.Id)),
                Tuple.Create("Milestone.ParentMilestoneId", milestone.ParentMilestoneId, Milestones.All().Select(x => x.Id))
            };
            foreach (var item in known.Where(k => k.Item2 != null && !k.Item3.Contains(k.Item2)))
            {
                InputIdNotFoundInDatabaseException.Throw(item.Item1, item.Item2);
            }
        }

        private static List<MilestoneIssueData> MergeIssues(List<MilestoneIssueData> stored, List<MilestoneIssueData> sent, DomainId milestoneId, bool allNew)
        {
            return Merge(stored, sent, i => i.IssueId, (i, id) => i.IssueId = id, i => i.UpdateAction, i => { i.MilestoneId = milestoneId.ToString(); i.UpdateAction = null; }, allNew);
        }

        private static List<MilestoneObjectiveData> MergeObjectives(List<MilestoneObjectiveData> stored, List<MilestoneObjectiveData> sent, DomainId milestoneId, bool allNew)
        {
            return Merge(stored, sent, o => o.Id, (o, id) => o.Id = id, o => o.UpdateAction, o => { o.MilestoneId = milestoneId.ToString(); o.UpdateAction = null; }, allNew);
        }

        /// <summary>
        /// Applies each sent item's action to the stored list: Add gives it a new id, Update replaces the item of
        /// the same id, Delete removes it; on add every sent item is new.
        /// </summary>
        private static List<T> Merge<T>(List<T> stored, List<T> sent, Func<T, string> getId, Action<T, string> setId, Func<T, string> getAction, Action<T> stamp, bool allNew)
        {
            var result = new List<T>(stored ?? new List<T>());
            foreach (T item in sent ?? new List<T>())
            {
                UpdateActionIndicator action;
                Enum.TryParse(getAction(item), true, out action);
                if (allNew || action == UpdateActionIndicator.Add)
                {
                    setId(item, Interlocked.Increment(ref s_LastItemId).ToString());
                    stamp(item);
                    result.Add(item);
                    continue;
                }
                int index = result.FindIndex(s => getId(s) == getId(item));
                if (index < 0 && action != UpdateActionIndicator.DoNothing)
                {
                    InputIdNotFoundInDatabaseException.Throw(typeof(T).Name + ".Id", getId(item));
                }
                if (action == UpdateActionIndicator.Update)
                {
                    stamp(item);
                    result[index] = item;
                }
                else if (action == UpdateActionIndicator.Delete)
                {
                    result.RemoveAt(index);
                }
            }
            return result;
        }

        private static IEnumerable<string[]> Rows(string section)
        {
            return CoreDataStore.GetSection(section).Select(pair => new[] { pair.Key }.Concat(pair.Value.Split(',').Select(v => v.Trim())).ToArray());
        }
    }
}

using System;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;
using FoundationCommon = Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Handles build operations related to <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Group"/> objects.
    /// </summary>
    internal class GroupBuilder : Builder, IGroupBuilder
    {
        #region IGroupBuilder Members

        /// <summary>
        /// Builds a <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Group"/> object based on the data contained in the <see cref="GroupData"/>.
        /// </summary>
        /// <param name="groupData">The <see cref="GroupData"/>.</param>
        /// <returns>The built <see cref="ZalsaRen.InterAction.API.DotNet.Domain.Group"/> object.</returns>
        public Group BuildDomainObject(GroupData groupData)
        {
            // The group's users are rebuilt from the wire ids; users not listed are dropped.
            Group group = new Group();
            if (string.IsNullOrEmpty(groupData.Id) == false)
            {
                group.Id = FoundationCommon.DomainId.Parse(groupData.Id);
            }

            group.MarkLoading();

            group.Name = groupData.Name;
            group.Email = groupData.EmailAddress;
            group.IsActive = groupData.IsActive.GetValueOrDefault();
            group.IsOwnedByActiveDirectory = groupData.IsOwnedByActiveDirectory.GetValueOrDefault();

            // Build the ModificationInfo;
            group.LastModified = this.BuildModificationInfo(groupData.LastEditId, DateTime.MinValue);

            // Build the users
            group.Users.Clear();
            // Ids that fail to parse are skipped without error, and AddUnique stops duplicate ids
            // from adding the same user twice.
            FoundationCommon.DomainId id = FoundationCommon.DomainId.GetNew;
            if (groupData.UserIds != null)
            {
                for (int i = 0; i < groupData.UserIds.Count; i++)
                {
                    if (FoundationCommon.DomainId.TryParse(groupData.UserIds[i], out id))
                    {
                        ((DomainObjectList<User>)group.Users).AddUnique(DomainObject.Instance<User>(id));
                    }
                }
            }

            group.MarkLoaded();
            return group;
        }

        /// <summary>
        /// Builds a <see cref="GroupData"/> object based on the data contained in the <see cref="Group"/> object.
        /// </summary>
        /// <param name="source">The <see cref="Group"/>.</param>
        /// <returns>The built <see cref="ZalsaRen.InterAction.API.Transport.Objects.GroupData"/> object.</returns>
        public GroupData BuildTransportObject(Group source)
        {
            // Users and modification info are not sent, so this direction never changes
            // membership.
            GroupData groupData = new GroupData();
            if (source.Id != null)
            {
                groupData.Id = source.Id.ToString();
            }

            groupData.Name = source.Name;
            groupData.EmailAddress = source.Email;
            groupData.IsActive = source.IsActive;
            groupData.IsOwnedByActiveDirectory = source.IsOwnedByActiveDirectory;

            return groupData;
        }
        #endregion
    }
}

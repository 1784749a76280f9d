// Stands in for the core's ContactCollectionDirector: the settings of each user's contact collection
// (default contact availability, server group, synchronization), kept in memory by collection id; and its
// ContactCollectionSearchCriteriaValidator (ZalsaRen.InterAction.API.Core.Validators), which finds the
// collection from a user id, account name or collection id.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public ContactCollectionDirector ContactCollectionDirector => new ContactCollectionDirector();
    }

    public class ContactCollectionDirector
    {
        /// <summary>A collection's own settings; null where the firm default applies.</summary>
        public class CollectionSettings
        {
            public DefaultContactAvailabilityForContactCollection? DefaultContactAvailability { get; set; }
            public ContactCollectionServerGroupSettings? ServerGroupSetting { get; set; }
            public string ServerGroupName { get; set; }
            public ContactCollectionSynchronizationSettings? PIMSynchronization { get; set; }
            public ContactCollectionSynchronizationSettings? UserToFirmContactSynchronization { get; set; }
        }

        internal static readonly Dictionary<DomainId, CollectionSettings> Settings = new Dictionary<DomainId, CollectionSettings>();

        public void UpdateDefaultContactAvaialabilitySettings(CollectionDefaultContactAvailabilitySettingsDataModel model)
        {
            lock (Settings)
            {
                SettingsOf(model.CollectionId).DefaultContactAvailability = model.UpdateAction == UpdateActionIndicator.Remove
                    ? (DefaultContactAvailabilityForContactCollection?)null : model.DefaultContactAvailabilitySetting;
            }
        }

        public void UpdateServerGroupSettings(CollectionServerGroupSettingsDataModel model)
        {
            lock (Settings)
            {
                CollectionSettings settings = SettingsOf(model.CollectionId);
                bool remove = model.UpdateAction == UpdateActionIndicator.Remove;
                settings.ServerGroupSetting = remove ? (ContactCollectionServerGroupSettings?)null : model.ServerGroupSettings;
                settings.ServerGroupName = remove ? null : model.ServerGroupName;
            }
        }

        /// <summary>Remove drops both settings; otherwise a setting of NoAction keeps the one stored.</summary>
        public void UpdateSynchronizationSettings(CollectionSynchronizationSettingsDataModel model)
        {
            lock (Settings)
            {
                CollectionSettings settings = SettingsOf(model.CollectionId);
                bool remove = model.UpdateAction == UpdateActionIndicator.Remove;
                if (remove || model.PIMSynchronizationSetting != ContactCollectionSynchronizationSettings.NoAction)
                {
                    settings.PIMSynchronization = remove ? (ContactCollectionSynchronizationSettings?)null : model.PIMSynchronizationSetting;
                }
                if (remove || model.C2LSynchronizationSetting != ContactCollectionSynchronizationSettings.NoAction)
                {
                    settings.UserToFirmContactSynchronization = remove ? (ContactCollectionSynchronizationSettings?)null : model.C2LSynchronizationSetting;
                }
            }
        }

        private static CollectionSettings SettingsOf(DomainId collectionId)
        {
            CollectionSettings settings;
            if (!Settings.TryGetValue(collectionId, out settings))
            {
                Settings[collectionId] = settings = new CollectionSettings();
            }
            return settings;
        }
    }
}

namespace ZalsaRen.InterAction.API.Core.Validators
{
    public class ContactCollectionSearchCriteriaValidator
    {
        public ContactCollectionSearchCriteriaValidator(CoreRequest request)
        {
        }

        public void Validate(CollectionDefaultContactAvailabilitySettingsDataModel model)
        {
            UserAccount user = FindUser(model.UserId, model.UserAccountName, model.CollectionId);
            model.UserId = user.Id;
            model.CollectionId = user.ContactCollectionId;
        }

        public void Validate(CollectionServerGroupSettingsDataModel model)
        {
            UserAccount user = FindUser(model.UserId, model.UserAccountName, model.CollectionId);
            model.UserId = user.Id;
            model.CollectionId = user.ContactCollectionId;
        }

        public void Validate(CollectionSynchronizationSettingsDataModel model)
        {
            UserAccount user = FindUser(model.UserId, model.UserAccountName, model.CollectionId);
            model.UserId = user.Id;
            model.CollectionId = user.ContactCollectionId;
        }

        /// <summary>The user every given criterion names; one that names no user, or another user, is invalid.</summary>
        private static UserAccount FindUser(DomainId userId, string accountName, DomainId collectionId)
        {
            CoreDataStore.Load();
            List<UserAccount> users = CoreDataStore.Users.Values.ToList();
            UserAccount user = null;
            if (userId != null)
            {
                user = Match(users.FirstOrDefault(u => u.Id == userId), null, ErrorCode.InvalidUserId);
            }
            if (accountName != null)
            {
                user = Match(users.FirstOrDefault(u => string.Equals(u.AccountName, accountName, System.StringComparison.OrdinalIgnoreCase)), user, ErrorCode.InvalidUserAccountName);
            }
            if (collectionId != null)
            {
                user = Match(users.FirstOrDefault(u => u.ContactCollectionId == collectionId), user, ErrorCode.InvalidUserContactCollectionId);
            }
            return user;
        }

        private static UserAccount Match(UserAccount found, UserAccount already, int errorCode)
        {
            if (found == null || (already != null && found != already))
            {
                throw new SimpleErrorCodeException(errorCode);
            }
            return found;
        }
    }
}

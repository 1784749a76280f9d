// Stands in for the core's ServerObjectTranslator (ZalsaRen.InterAction.API.Core.Translators): core models
// to 008 transport objects and back; each area adds its overloads to this partial class.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public static partial class ServerObjectTranslator
    {
        public static LogConfigurationData Translate(LogConfigurationDirector.LogConfigurationModel model)
        {
            return new LogConfigurationData
            {
                Id = model.Id.ToString(),
                ApplicationId = model.ApplicationId.ToString(),
                MachineIPMask = model.MachineIPMask,
                Priority = model.Priority.ToString(),
                ExpirationDateTime = model.ExpirationDateTime.HasValue ? new GlobalDateTime(model.ExpirationDateTime.Value).ToString() : null,
                Editable = model.Editable
            };
        }

        public static UserData Translate(UserModel model)
        {
            return new UserData
            {
                Id = model.Id.ToString(),
                AccountName = model.AccountName,
                FirstName = model.FirstName,
                LastName = model.LastName,
                DisplayName = model.FirstName + " " + model.LastName,
                FirmContactId = !model.HasFirmContact ? null : model.FirmContactId.ToString(),
                FirmContact = model.FirmContact == null ? null : Map<ContactData>(model.FirmContact),
                ContactCollectionId = model.ContactCollectionId.ToString(),
                UserLocale = model.Locale,
                IsActive = model.IsActive
            };
        }

        public static List<UserData> TranslateToTransportList(List<UserModel> models)
        {
            return models.Select(Translate).ToList();
        }

        public static GroupData Translate(GroupModel model)
        {
            return new GroupData { Id = model.Id.ToString(), Name = model.Name, EmailAddress = model.EmailAddress, IsActive = true, UserIds = model.UserIds.Select(id => id.ToString()).ToList() };
        }

        public static List<GroupData> TranslateToTransportList(List<GroupModel> models)
        {
            return models.Select(Translate).ToList();
        }

        public static UserDefaultData Translate(UserDefaultModel model)
        {
            return new UserDefaultData { UserId = model.UserId.ToString(), UserDefaultId = model.UserDefaultId.ToString(), Name = model.Name, Value = model.Value };
        }

        public static List<UserDefaultData> TranslateToTransportList(IList<UserDefaultModel> models)
        {
            return models.Select(Translate).ToList();
        }

        public static ApplicationDefaultData Translate(ApplicationDefaultModel model)
        {
            // The data file holds every default as text, in no category; the client requires both names.
            return new ApplicationDefaultData
            {
                Id = model.Id.ToString(), Name = model.Name, DatabaseValue = model.DatabaseValue,
                Category = ApplicationDefaultCategory.Other.ToString(), DataType = ApplicationDefaultDataType.Text.ToString()
            };
        }

        public static List<ApplicationDefaultData> TranslateToTransportList(List<ApplicationDefaultModel> models)
        {
            return models.Select(Translate).ToList();
        }

        public static VersionSpecificStartupOperationData Translate(VersionSpecificStartupOperationModel model)
        {
            return new VersionSpecificStartupOperationData
            {
                Id = model.Id.ToString(),
                Operation = model.Operation,
                OperationData1 = model.OperationData1,
                OperationData2 = model.OperationData2,
                OperationData3 = model.OperationData3,
                OperationData4 = model.OperationData4
            };
        }

        public static List<VersionSpecificStartupOperationData> TranslateToTransportList(List<VersionSpecificStartupOperationModel> models)
        {
            return models.Select(Translate).ToList();
        }

        public static List<LogConfigurationData> TranslateToTransportList(List<LogConfigurationDirector.LogConfigurationModel> models)
        {
            return models.Select(Translate).ToList();
        }
    }
}

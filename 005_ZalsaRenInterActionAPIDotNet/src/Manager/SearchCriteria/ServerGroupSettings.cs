/*
 * Server-group settings for a contact collection. The enum Action goes out as ServerGroupSetting
 * through GetValueAsString, and ServerGroupName is copied verbatim, null included.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class ServerGroupSettings : SearchCriteria<ServerGroupSettingsData>
    {
        public ContactCollectionServerGroupSettings Action { get; set; }
        public string ServerGroupName { get; set; }

        protected override void PopulateTransportQueryFields(ServerGroupSettingsData transportQueryFields)
        {
            transportQueryFields.ServerGroupSetting = GetValueAsString(Action);
            transportQueryFields.ServerGroupName = ServerGroupName;
        }
    }
}

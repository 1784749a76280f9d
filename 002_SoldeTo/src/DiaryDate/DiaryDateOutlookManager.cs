using SoldeTo.GraphAPI;
using Newtonsoft.Json;

namespace SoldeTo.DiaryDate
{
    /// <summary>
    /// Picks how follow-ups are created: through Graph only when it is enabled and the new mail
    /// client is in use, otherwise through the local client.
    /// </summary>
    public class DiaryDateOutlookManager
    {
        public static IDiaryDateTaskAppointmentCreator GetDiaryDateTaskAppointmentCreator()
        {
            if (GraphAPIAuthenticator.GraphAPIEnabled && GraphAPIAuthenticator.UsesNewOutlook)
            {
                return new GraphAPIDiaryDateCreator();
            }
            return new OnPremiseOutlookDiaryDateCreator();
        }
    }
}

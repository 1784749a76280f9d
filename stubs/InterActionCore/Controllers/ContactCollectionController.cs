// Stands in for the core's ContactCollectionController and UserContactController
// (ZalsaRen.InterAction.API.Core.Controllers): each user has one contact collection (the user's
// ContactCollectionId, as UserModel gives it), holding the user contacts copied from firm contacts by ContactDirector.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Data.DataSets;

namespace ZalsaRen.InterAction.API.Core.Controllers
{
    public partial class CoreControllers
    {
        public ContactCollectionController GetContactCollectionController() => new ContactCollectionController(m_Request);

        public UserContactController GetUserContactController() => new UserContactController(m_Request);
    }

    public class ContactCollectionController
    {
        public ContactCollectionController(CoreRequest request)
        {
        }

        /// <summary>The user's collection; none for an unknown user.</summary>
        public ContactCollectionDataSet.ContactCollectionRow[] FindByUserId(DomainId userId)
        {
            UserAccount user = CoreDataStore.FindUser(userId);
            return user == null ? new ContactCollectionDataSet.ContactCollectionRow[0]
                : new[] { new ContactCollectionDataSet.ContactCollectionRow { Id = user.ContactCollectionId, UserId = user.Id } };
        }
    }

    public class UserContactController
    {
        private readonly CoreRequest m_Request;

        public UserContactController(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>How many user contacts of the current user's collection have a firm contact changed after them.</summary>
        public int FindContactUpdatesCount()
        {
            return ContactDirector.CountPendingUpdates(m_Request.Session.UserIDAsDomainId);
        }
    }
}

namespace ZalsaRen.InterAction.API.Data.DataSets
{
    public class ContactCollectionDataSet
    {
        public class ContactCollectionRow
        {
            public DomainId Id { get; set; }
            public DomainId UserId { get; set; }
        }
    }
}

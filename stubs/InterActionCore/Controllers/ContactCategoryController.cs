// Stands in for the core's ContactCategoryController (ZalsaRen.InterAction.API.Core.Controllers): each user's
// contact categories held in memory; a user sees and changes only the categories of their own.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Data;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Controllers
{
    public partial class CoreControllers
    {
        public ContactCategoryController GetContactCategoryController() => new ContactCategoryController(m_Request);
    }

    public class ContactCategoryController
    {
        private class Category
        {
            public DomainId Id { get; set; }
            public DomainId UserId { get; set; }
            public string Name { get; set; }
        }

        private static readonly ModelStore<Category> Categories = new ModelStore<Category>();

        private readonly CoreRequest m_Request;

        public ContactCategoryController(CoreRequest request)
        {
            m_Request = request;
        }

        public DomainId AddContactCategory(ContactCategoryData category)
        {
            if (category == null || string.IsNullOrEmpty(category.Name))
            {
                MissingArgumentException.Throw("ContactCategory.Name");
            }
            var added = new Category { UserId = m_Request.Session.UserIDAsDomainId, Name = category.Name };
            return added.Id = Categories.Add(added);
        }

        public void UpdateContactCategory(ContactCategoryData category)
        {
            DomainId id = FindOwnId(category.Id);
            if (string.IsNullOrEmpty(category.Name))
            {
                MissingArgumentException.Throw("ContactCategory.Name");
            }
            Categories.Get(id).Name = category.Name;
        }

        public void DeleteContactCategory(string categoryId)
        {
            Categories.Remove(FindOwnId(categoryId));
        }

        public ContactCategoryData GetCategoryForCurrentUser(string categoryId)
        {
            DomainId id = FindOwnId(categoryId);
            return new ContactCategoryData { Id = id.ToString(), Name = Categories.Get(id).Name };
        }

        public List<ContactCategoryData> FindCategoriesForCurrentUser()
        {
            return Categories.All().Where(c => c.UserId == m_Request.Session.UserIDAsDomainId)
                .Select(c => new ContactCategoryData { Id = c.Id.ToString(), Name = c.Name }).OrderBy(c => c.Name).ToList();
        }

        private bool IsOwn(DomainId id)
        {
            Category category = Categories.Get(id);
            return category != null && category.UserId == m_Request.Session.UserIDAsDomainId;
        }

        /// <summary>The id of a category of the current user; an unknown or malformed id is refused.</summary>
        private DomainId FindOwnId(string categoryId)
        {
            DomainId id;
            if (string.IsNullOrEmpty(categoryId))
            {
                MissingArgumentException.Throw("ContactCategoryId");
            }
            if (!DomainId.TryParse(categoryId, out id) || !IsOwn(id))
            {
                InputIdNotFoundInDatabaseException.Throw("ContactCategoryId", categoryId);
            }
            return id;
        }
    }
}

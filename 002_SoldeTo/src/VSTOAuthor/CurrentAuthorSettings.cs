using SoldeTo.Common;
using SoldeTo.Common.Models;
using Microsoft.Office.Core;
using System.Linq;

namespace SoldeTo.VSTOAuthor
{
    /// <summary>
    /// The company, office and language chosen for the current author among the favourites; each
    /// null when not chosen.
    /// </summary>
    public class CurrentAuthorSettings
    {
        public int? CompanyId { get; set; }
        public int? LocationId { get; set; }
        public int? LanguageId { get; set; }

        internal static CurrentAuthorSettings current;
        /// <summary>
        /// Built once from the favourites list and cached statically. A null field means not built
        /// yet, and ManageUsers.SaveFavouriteAuthors sets it back to null. If the current author is
        /// not a favourite, all three ids are null.
        /// </summary>
        public static CurrentAuthorSettings Current
        {
            get
            {
                if (current == null)
                {
                    var favouriteAuthors = AdminPanelWebApi.GetFavouriteAuthors(MsoLanguageID.msoLanguageIDNone);
                    var currentUsers = ParseCurrentUsers();

                    var currentAuthorInFavourites = favouriteAuthors?.FirstOrDefault(x => x.Id == currentUsers.AuthorId);
                    current = new CurrentAuthorSettings()
                    {
                        LanguageId = currentAuthorInFavourites?.LanguageId,
                        CompanyId = currentAuthorInFavourites?.CurrentACompanyId,
                        LocationId = currentAuthorInFavourites?.OfficeLocationId,

                    };
                }

                return current;
            }
        }

        /// <summary>
        /// Office location ids are filled only when the author or assistant is in the favourites,
        /// so otherwise they stay unset. If one id is both author and assistant, only the author
        /// location is set because of the else-if.
        /// </summary>
        internal static CurrentUsers ParseCurrentUsers()
        {
            CurrentUsers currentUsers = new CurrentUsers
            {
                AuthorId = AdminPanelWebApi.GetCurrentAuthorId(),
                AssistantId = AdminPanelWebApi.GetCurrentAsistantId(),
            };
            var favouriteAuthors = AdminPanelWebApi.GetFavouriteAuthors(MsoLanguageID.msoLanguageIDNone);
            if (favouriteAuthors != null && favouriteAuthors.Count > 0)
            {
                foreach (var favouriteAuthor in favouriteAuthors)
                {
                    if (favouriteAuthor.Id == currentUsers.AuthorId)
                    {
                        currentUsers.AuthorOfficeLocationId = favouriteAuthor.OfficeLocationId;
                    }
                    else if (favouriteAuthor.Id == currentUsers.AssistantId)
                    {
                        currentUsers.AssistantOfficeLocationId = favouriteAuthor.OfficeLocationId;
                    }
                }
            }

            return currentUsers;
        }
    }
}

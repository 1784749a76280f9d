using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.Common.OfflineMode;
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

        /// <summary>
        /// What the users window's OK and Update send to the web API for the window's rows (out of
        /// the window, so it runs without WPF). languageId starts at the current author's language
        /// and is returned. It changes only when a changed row holds the CurrentAuthor role. sent
        /// tells whether any changed row was sent.
        /// </summary>
        public static int SaveFavouriteAuthors(ManageUsersViewModel viewModel, int? authorsLanguage, out bool sent)
        {
            int languageId = authorsLanguage ?? 0;
            sent = false;

            // The roles are cleared first, so a role no row holds ends up empty. Changed rows
            // below then set new holders.
            if (viewModel.FavouriteAuthors == null || viewModel.FavouriteAuthors.Count(x => x.Role == UserAssignedRole.CurrentAssistant) == 0)
            {
                AdminPanelWebApi.GetSetCurrentAssistantId(0); // If no assistant is given on update, clear any current assistant values
            }

            if (viewModel.FavouriteAuthors == null || viewModel.FavouriteAuthors.Count(x => x.Role == UserAssignedRole.CurrentAuthor) == 0)
            {
                AdminPanelWebApi.GetSetCurrentAuthorId(0); // If no author is given on update, clear any current author values
            }

            if (viewModel.FavouriteAuthors != null && viewModel.FavouriteAuthors.Count > 0)
            {
                // Only rows marked HasChanged are sent. Each sends company, location and language,
                // even if just one of them was edited. A value of 0 from a Select entry is sent as
                // it is.
                var changedFavouriteAuthors = viewModel.FavouriteAuthors.Where(x => x.HasChanged).ToList();
                if (changedFavouriteAuthors != null && changedFavouriteAuthors.Count > 0)
                {
                    foreach (var changedFavouriteAuthor in changedFavouriteAuthors)
                    {
                        if (changedFavouriteAuthor.Role == UserAssignedRole.CurrentAuthor)
                        {
                            AdminPanelWebApi.GetSetCurrentAuthorId(changedFavouriteAuthor.Id);
                            languageId = (int)changedFavouriteAuthor.LanguageID;
                        }
                        else if (changedFavouriteAuthor.Role == UserAssignedRole.CurrentAssistant)
                        {
                            AdminPanelWebApi.GetSetCurrentAssistantId(changedFavouriteAuthor.Id);
                        }

                        AdminPanelWebApi.SetFavouriteAuthorACompany(changedFavouriteAuthor.Id, changedFavouriteAuthor.ACompanyId);
                        AdminPanelWebApi.SetFavouriteAuthorOfficeLocation(changedFavouriteAuthor.Id, changedFavouriteAuthor.OfficeLocationId);
                        AdminPanelWebApi.SetFavouriteAuthorLanguage(changedFavouriteAuthor.Id, (int)changedFavouriteAuthor.LanguageID);

                        // The flag is cleared so the next Update does not send this row again.
                        viewModel.FavouriteAuthors.Where(x => x.Id == changedFavouriteAuthor.Id).First().HasChanged = false;
                    }

                    // Runs only when something was sent.
                    OfflineModeManager.ClearCache("CurrentAuthor"); // Clear the changed values
                    sent = true;
                }
            }

            return languageId;
        }
    }
}

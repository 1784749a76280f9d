using SoldeTo.Common;
using SoldeTo.Common.MultiLanguage;
using Microsoft.Office.Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SoldeTo.VSTOAuthor
{
    /// <summary>
    /// What the user management window binds to: the author list, the favourite authors grid and
    /// the choices of its combo boxes.
    /// </summary>
    public class ManageUsersViewModel
    {
        public List<KeyValuePair<int, string>> Authors { get; set; }
        public ObservableCollection<FavouriteAuthor> FavouriteAuthors { get; set; }
        public ObservableCollection<KeyValuePair<int, string>> ACompanies { get; set; }
        public ObservableCollection<KeyValuePair<int, string>> OfficeLocations { get; set; }
        public ObservableCollection<KeyValuePair<UserAssignedRole, string>> AssignedRoles { get; set; }
        public ObservableCollection<MLanguage> Languages { get; set; }
    }

    /// <summary>
    /// A row of the favourite authors grid. The window changes Role in code, so the row tells the
    /// grid of every change.
    /// </summary>
    public class FavouriteAuthor : INotifyPropertyChanged
    {
        private int aCompanyId;
        private int officeLocationId;
        private MsoLanguageID languageID;
        private UserAssignedRole role;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }
        public string Name { get; set; }
        public string JobTitle { get; set; }
        public string Company { get; set; }
        public int ACompanyId
        {
            get => aCompanyId;
            set
            {
                Set(ref aCompanyId, value);
            }
        }

        public int OfficeLocationId
        {
            get => officeLocationId;
            set
            {
                Set(ref officeLocationId, value);
            }
        }

        public MsoLanguageID LanguageID
        {
            get => languageID;
            set
            {
                Set(ref languageID, value);
            }
        }

        public UserAssignedRole Role
        {
            get => role;
            set
            {
                Set(ref role, value);
            }
        }

        /// <summary>True while the row is new, so its combo boxes binding does not count as an edit.</summary>
        public bool CurrentlyAdded { get; set; }
        public bool HasChanged { get; set; }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}

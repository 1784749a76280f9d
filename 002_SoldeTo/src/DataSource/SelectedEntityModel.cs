/*
 * View-model row for one selected entity, holding display fields and CC/BCC flags; only Used
 * raises a change notification when set.
 */
using SoldeTo.Common.Models.ViewModels;

namespace SoldeTo.DataSource
{
    public class SelectedEntityModel : ViewModelBase
    {
        public int Key { get; set; }
        public string FullName { get; set; }
        public string Company { get; set; }
        public string RoleName { get; set; }
        public string RoleCode { get; set; }
        public bool CC { get; set; }
        public bool BCC { get; set; }

        private bool used;
        /// <summary>
        /// Raises the notification on every assignment, even when the value is unchanged.
        /// </summary>
        public bool Used
        {
            get { return used; }
            set
            {
                used = value;
                OnPropertyRaised(nameof(Used));
            }
        }
    }
}

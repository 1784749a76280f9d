/*
 * Roles 0 to 2, the first three carrying display text attributes; the last name shares value 0
 * with the first.
 */
using System.ComponentModel.DataAnnotations;

namespace SoldeTo.Common
{
    public enum UserAssignedRole
    {
        [Display(Name = "Unassigned")]
        Unnasigned,
        [Display(Name = "Current Author")]
        CurrentAuthor,
        [Display(Name = "Current Assistant")]
        CurrentAssistant,
        Unassigned = Unnasigned
    }
}

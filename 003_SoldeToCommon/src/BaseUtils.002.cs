using System.Collections.Generic;
using System.Linq;
using SoldeTo.Common.DTOs;

namespace SoldeTo.Common
{
    public static partial class BaseUtils
    {
        /// <summary>
        /// Passed by reference for Word's optional arguments left out.
        /// </summary>
        public static object InvokeMissing = System.Type.Missing;

        /// <summary>
        /// The names of the letter's recipients (those added in the pane, else the To list), for
        /// follow-up tasks and appointments.
        /// </summary>
        public static List<string> GetContactsNames(PaneDTO letterDTO)
        {
            var recipients = letterDTO?.AddedRecipients?.Count > 0 ? letterDTO.AddedRecipients : letterDTO?.Tos?.ToList();
            return (recipients ?? new List<Models.SelectedContact>())
                .Select(x => !string.IsNullOrWhiteSpace(x.FullName) ? x.FullName : string.Join(" ", new[] { x.FirstName, x.LastName }.Where(n => !string.IsNullOrWhiteSpace(n))))
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .ToList();
        }
    }
}

/*
 * Plain data holder that pairs a selected contact with its Outlook contact, an address-choice
 * flag, a name, display names and a radio-button group name.
 */
using SoldeTo.Common.Models;
using System.Collections.Generic;

namespace SoldeTo.Windows
{
    public class AlternateAddress
    {
        public string RadioButtonGroup { get; set; }
        public SelectedContact Contact { get; set; }
        public OutlookContact OutlookContact { get; set; }
        public bool UseFirstAddress { get; set; }
        public string Name { get; set; }
        public List<string> DisplayNames { get; set; }
    }
}

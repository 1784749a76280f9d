/*
 * Pairs a recipient string with a flag about the recipients text box.
 */
namespace SoldeTo.Common.DTOs
{
    public class IncludeRecipientEmailDTO
    {
        public string RecipientString { get; set; }
        public bool HasAddedInRecipientsTextBox { get; set; }
    }
}

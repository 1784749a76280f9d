/*
 * Per-instance layout thresholds for showing recipients horizontally, both set to 3 by the
 * constructor.
 */
namespace SoldeTo.Common.General
{
    public class PaneSettings
    {
        public int MinRecipientCountForHorizontal { get; set; }
        public int HorizontalRecipientsColumnCount { get; set; }

        public PaneSettings()
        {
            MinRecipientCountForHorizontal = 3;
            HorizontalRecipientsColumnCount = 3;
        }
    }
}

using SoldeTo.Util;

namespace SoldeTo.Windows
{
    public partial class TableInsertion
    {
        /// <summary>
        /// The body-row style: setting TableTextStyle of section Styles, else "Table Text".
        /// </summary>
        internal string TableTextStyleName => tableTextStyleName ?? (tableTextStyleName = SettingsManager.GetSetting("TableTextStyle", "Styles", TABLE_TEXT_STYLE_NAME));

        /// <summary>
        /// The heading-row style: setting TableHeadingStyle of section Styles, else "Table Heading"
        /// (as the closing agenda reads it).
        /// </summary>
        internal string TableHeadingStyleName => tableHeadingStyleName ?? (tableHeadingStyleName = SettingsManager.GetSetting("TableHeadingStyle", "Styles", TABLE_HEADING_STYLE_NAME));

        /// <summary>
        /// The centred heading-row style: setting TableHeadingCenterStyle of section Styles. Without
        /// it the heading style is used and centring is applied directly.
        /// </summary>
        internal string TableHeadingCenterStyleName
        {
            get
            {
                if (tableHeadingCenterStyleName == null)
                {
                    tableHeadingCenterStyleName = SettingsManager.GetSetting("TableHeadingCenterStyle", "Styles");
                    tableHeadingCenterUsesTableHeadingStyle = string.IsNullOrEmpty(tableHeadingCenterStyleName);
                    if (tableHeadingCenterUsesTableHeadingStyle)
                        tableHeadingCenterStyleName = TableHeadingStyleName;
                }
                return tableHeadingCenterStyleName;
            }
        }
    }
}

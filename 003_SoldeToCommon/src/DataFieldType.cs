/*
 * Seven field kinds numbered 0 to 6; the last three names alias existing members.
 */
namespace SoldeTo.Common
{
    public enum DataFieldType
    {
        Text,
        Date,
        Company,
        Firm,
        Client,
        Contact,
        CourtName,
        MultiLineText,
        SingleLine = Text,
        MultiLine = MultiLineText,
        Court = CourtName
    }
}

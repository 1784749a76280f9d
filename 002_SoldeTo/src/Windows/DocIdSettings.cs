/*
 * The low two bits pick page placement; IncludeAuthor and IncludeDate use higher bits.
 */
namespace SoldeTo.Windows
{
    public enum DocIdSettings
    {
        EveryPage = 0b00,
        FirstPage = 0b01,
        LastPage = 0b10,
        SkipFirstPage = 0b11,
        IncludeAuthor = 0b100,
        IncludeDate = 0b1000
    }
}

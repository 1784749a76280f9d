/*
 * Page scopes valued 1 to 3; no member holds the default value 0.
 */
namespace SoldeTo.Common
{
    public enum LetterheadType
    {
        FirstPage = 1, 
        SecondPagePlus = 2,
        AllPages = 3,
        FirstPages = FirstPage,
        Primary = SecondPagePlus
    }
}

/*
 * Which date a draft stamp shows: none, last saved or current.
 */
namespace SoldeTo.Common
{
    public enum DraftDateStampDateType
    {
        NoDate = 0,
        LastSavedDate = 1,
        CurrentDate = 2,
    }
}

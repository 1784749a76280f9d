/*
 * Existence states 0 to 6; DoesNotExist aliases 0 before explicit values resume at 4.
 */
namespace SoldeTo.Common
{
    public enum TemplateExistence
    {
        NotExists = 0,
        SameUser = 1,
        DifferentUser = 2,
        Public = 3,
        DoesNotExist = NotExists,
        ExistsFullyLoaded = 4,
        ExistsPartiallyLoaded = 5,
        ExistsNotLoaded = 6
    }
}

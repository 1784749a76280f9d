/*
 * Three name field identifiers, Name, FirstName and LastName, numbered 0 to 2.
 */
namespace SoldeTo.Common
{
    public enum DSPaneDTOFieldsCC
    {
        Name,
        FirstName,
        LastName
    }
}

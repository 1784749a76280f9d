/*
 * Contract for a contact's first and last name, job title and company, all settable strings.
 */
namespace SoldeTo.Common.Models
{
    public interface IContact
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        string JobTitle { get; set; }
        string CompanyName { get; set; }
    }
}

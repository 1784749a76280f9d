/*
 * Recipient field identifiers numbered 0 to 14; the last three names alias AddressLine1,
 * AddressLine2 and Company with the same values.
 */
namespace SoldeTo.Common
{
    public enum DSPaneDTOFieldsRecipient
    {
        Name,
        FirstName,
        LastName,
        Company,
        JobTitle,
        AddressLine1,
        AddressLine2,
        City,
        Province,
        PostalCode,
        Country,
        Fax,
        Email,
        Phone,
        Mobile,
        Address1 = AddressLine1,
        Address2 = AddressLine2,
        CompanyName = Company
    }
}

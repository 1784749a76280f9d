/*
 * Group kinds numbered 0 to 7; the first four take implicit values 0 to 3.
 */
namespace SoldeTo.Common
{
    public enum DSGroupTypes
    {
        Other,
        Recipient,
        CC,
        BCC,
        SingleValues = 4,
        MultiValues = 5,
        MultiValueCC = 6,
        MultiValueBCC = 7
    }
}

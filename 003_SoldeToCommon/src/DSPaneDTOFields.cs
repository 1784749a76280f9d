/*
 * Eight field identifiers, numbered implicitly from 0 in declaration order.
 */
namespace SoldeTo.Common
{
    public enum DSPaneDTOFields
    {
        FileNumber,
        ClientFileNumber,
        Delivery,
        Handling,
        Attention,
        ReLine,
        Closing,
        NoOfPages,
    }
}

/*
 * Adds IsSet to three flag enums. It is true only when every bit of flag is also set in flags, so
 * a zero flag always gives true.
 */
namespace ZalsaRen.InterAction.API.Common.Enumeration
{
    public static class ExtensionMethods
    {
        public static bool IsSet(this AddressFlags flags, AddressFlags flag)
        {
            return (flags & flag) == flag;
        }

        public static bool IsSet(this PhoneFlags flags, PhoneFlags flag)
        {
            return (flags & flag) == flag;
        }

        public static bool IsSet(this ElectronicAddressFlags flags, ElectronicAddressFlags flag)
        {
            return (flags & flag) == flag;
        }
    }
}

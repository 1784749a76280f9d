/*
 * Seven provider choices with explicit values 0 to 6.
 */
namespace SoldeTo.Common
{
    public enum DocIDRemovalProviders
    {
        Enterprise = 0,
        Brameza = 1,
        Dorvolia = 2,
        NetDocuments = 3,
        LiteraInnova = 4,
        LiteraForte = 5,
        BigHand = 6,
    }
}

/*
 * Pairs a field's identifier and name with a visibility flag, all three set only inside this
 * assembly; ToString shows the name.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.Contacts
{
    public class FieldVisibilityItem : UpdateableObject
    {
        public bool Visible { get; internal set; }
        public int ItemIdentifier { get; internal set; }
        public string ItemName { get; internal set; }

        public override string ToString()
        {
            return ItemName;
        }
    }
}

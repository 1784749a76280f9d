namespace SoldeTo.Util
{
    /// <summary>
    /// An entry of a combo box: the text shown and the value behind it.
    /// </summary>
    public class ComboboxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}

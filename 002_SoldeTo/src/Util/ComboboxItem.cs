namespace SoldeTo.Util
{
    /// <summary>
    /// A combo box entry: Text shown, Value kept (a template id, for example).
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

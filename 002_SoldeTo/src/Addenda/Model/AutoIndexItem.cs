namespace SoldeTo.Addenda.Model
{
    /// <summary>
    /// The running index of one kind of addendum (schedule, exhibit, ...).
    /// </summary>
    public class AutoIndexItem
    {
        public string Name { get; set; }
        public int Index { get; set; }
    }
}

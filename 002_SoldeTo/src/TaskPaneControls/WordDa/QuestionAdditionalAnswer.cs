namespace SoldeTo.TaskPaneControls.WordDa
{
    /// <summary>
    /// An answer of a question beyond the first two, with its number (3 on).
    /// </summary>
    public class QuestionAdditionalAnswer
    {
        public int Number { get; set; }
        public string Answer { get; set; }
    }
}

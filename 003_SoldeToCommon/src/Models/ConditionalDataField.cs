using SoldeTo.Common.Models.ViewModels;
using System.Collections.Generic;

namespace SoldeTo.Common.Models
{
    /// <summary>
    /// A question with numbered answers: Answer1 is 1, Answer2 is 2, additional answers follow from
    /// 3. Value is the number of the chosen answer, null while unanswered. The pane always passes
    /// answered as false: a new question starts unanswered.
    /// </summary>
    public class ConditionalDataField : ViewModelBase
    {
        private int? _value;

        public string Name { get; set; }
        public string Question { get; set; }
        public List<KeyValuePair<int, string>> Answers { get; set; } = new List<KeyValuePair<int, string>>();

        public int? Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                OnPropertyRaised("Value");
            }
        }

        public ConditionalDataField(string name, string question, string answer1, string answer2, List<string> additionalAnswers, bool answered)
        {
            Name = name;
            Question = question;
            if (answer1 != null) Answers.Add(new KeyValuePair<int, string>(1, answer1));
            if (answer2 != null) Answers.Add(new KeyValuePair<int, string>(2, answer2));
            for (int i = 0; i < (additionalAnswers?.Count ?? 0); i++)
            {
                Answers.Add(new KeyValuePair<int, string>(i + 3, additionalAnswers[i]));
            }
        }
    }
}

/*
 * Pairs a named question with an integer value that defaults to 1 when the constructor is given
 * none.
 */
namespace SoldeTo.Common.Models
{
    public class IntegerConditionalDataField
    {
        public string Name { get; set; }
        public int Value { get; set; }
        public string Question { get; set; }
        public IntegerConditionalDataField(string name, string question, int value = 1)
        {
            this.Name = name;
            this.Question = question;
            this.Value = value;
        }
    }
}

/*
 * Describes one help file by file name and display name, with an optional operation type.
 */
namespace SoldeTo.Common.Models
{
    public class HelpFile
    {
        public string FileName { get; set; }
        public string Name { get; set; }
        public int? OperationType { get; set; }
    }
}

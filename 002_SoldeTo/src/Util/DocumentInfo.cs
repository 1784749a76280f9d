/*
 * Gives each new document record a sequential integer Id from a counter shared by all instances.
 */
namespace SoldeTo.Util
{
    public class DocumentInfo
    {
        /// <summary>
        /// Never reset or decremented, so Ids start at 0 and keep rising even after documents
        /// close.
        /// </summary>
        static int counter = 0;

        public int Id { get; set; }
        public string FullName { get; set; }

        public DocumentInfo(string fullName)
        {
            Id = counter;
            counter++;
            FullName = fullName;
        }
    }
}

namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// One phone number, fax or e-mail address of a person; Type names which.
    /// </summary>
    public class AContactInformationDTO
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Details { get; set; }
        public bool IsDefault { get; set; }
    }
}

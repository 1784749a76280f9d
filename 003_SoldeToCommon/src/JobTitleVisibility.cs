namespace SoldeTo.Common
{
    public enum JobTitleVisibility
    {
        /// <summary>
        /// Zero hides the job title.
        /// </summary>
        NoJobTitle = 0,
        SameRow = 1,
        NextRow = 2,
    }
}

/*
 * The three kinds of addenda: appendix, exhibit and schedule.
 */
namespace SoldeTo.Addenda
{
    public enum AddendaType
    {
        Appendix,
        Exhibit,
        Schedule
    }
}

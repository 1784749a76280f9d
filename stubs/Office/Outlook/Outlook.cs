// Stands in for the mail client's object model (Microsoft.Office.Interop.Outlook): an application that
// creates appointment, task and contact items, which keep their fields and are kept once saved.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3 }

    public class Application
    {
        /// <summary>The items saved so far.</summary>
        public List<object> SavedItems { get; } = new List<object>();

        public dynamic CreateItem(OlItemType ItemType)
        {
            switch (ItemType)
            {
                case OlItemType.olAppointmentItem: return new AppointmentItem(this);
                case OlItemType.olTaskItem: return new TaskItem(this);
                case OlItemType.olContactItem: return new ContactItem(this);
                // Unlike Outlook, which also creates mail items and other item types, this throws
                // for olMailItem and for every other type not listed above.
                default: throw new NotSupportedException("Only appointment, task and contact items can be created here.");
            }
        }

        private static readonly NameSpace session = new NameSpace();
        public NameSpace Session => session;
        public NameSpace GetNamespace(string Type) => session;
    }

    public class AppointmentItem
    {
        private readonly Application application;
        internal AppointmentItem(Application application) { this.application = application; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool ReminderSet { get; set; }
        public bool AllDayEvent { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public void Save() { if (!application.SavedItems.Contains(this)) application.SavedItems.Add(this); }
    }

    public class TaskItem
    {
        private readonly Application application;
        internal TaskItem(Application application) { this.application = application; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool ReminderSet { get; set; }
        public DateTime StartDate { get; set; }
        public string ContactNames { get; set; }
        public void Save() { if (!application.SavedItems.Contains(this)) application.SavedItems.Add(this); }
    }
}

// Stands in for Office's COMAddIns and COMAddIn (Microsoft.Office.Core): the COM add-ins registered for Word
// under Software\Microsoft\Office\Word\Addins (current user, then machine), each with its connected state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Microsoft.Office.Core
{
    public class COMAddIns : IEnumerable
    {
        private const string AddinsKey = @"Software\Microsoft\Office\Word\Addins";
        private readonly List<COMAddIn> items = new List<COMAddIn>();

        public COMAddIns() => Update();

        public int Count => items.Count;

        /// <summary>Reads the registered add-ins again; add-ins already known keep their state.</summary>
        public void Update()
        {
            foreach (var hive in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                using (var key = hive.OpenSubKey(AddinsKey))
                {
                    if (key == null) continue;
                    foreach (var progId in key.GetSubKeyNames())
                    {
                        if (items.Any(a => string.Equals(a.ProgId, progId, StringComparison.OrdinalIgnoreCase))) continue;
                        using (var sub = key.OpenSubKey(progId))
                        {
                            int behavior = Convert.ToInt32(sub.GetValue("LoadBehavior", 0));
                            // Connect only mirrors the LoadBehavior bit here and setting it loads
                            // nothing, unlike Office, where it connects or disconnects the add-in.
                            items.Add(new COMAddIn(progId, sub.GetValue("Description") as string ?? sub.GetValue("FriendlyName") as string ?? progId) { Connect = (behavior & 1) == 1 });
                        }
                    }
                }
            }
        }

        public COMAddIn Item(ref object Index) => Index is string progId
            ? items.FirstOrDefault(a => string.Equals(a.ProgId, progId, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("The requested member of the collection does not exist.")
            : items[Convert.ToInt32(Index) - 1];

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public COMAddIn Item(object Index) => Item(ref Index);
    }

    public class COMAddIn
    {
        /// <summary>
        /// Guid is a new random value per object here, unlike Office, which gives the add-in's
        /// registered class id.
        /// </summary>
        public COMAddIn(string progId, string description) { ProgId = progId; Description = description; Guid = System.Guid.NewGuid().ToString("B"); }
        public string ProgId { get; }
        public string Description { get; set; }
        public string Guid { get; }
        /// <summary>Whether the add-in is loaded.</summary>
        public bool Connect { get; set; }
        /// <summary>The automation object the add-in hands out.</summary>
        public object Object { get; set; }
    }
}

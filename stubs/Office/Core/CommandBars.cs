// Stands in for Office's command bars (Microsoft.Office.Core: CommandBars, CommandBar, CommandBarControls,
// CommandBarControl): temporary bars holding built-in controls, whose Execute runs the host's command.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1 }

    public class CommandBars : IEnumerable
    {
        private readonly Action<int> run;
        private readonly List<CommandBar> items = new List<CommandBar>();
        /// <summary>run carries out the host command of a built-in control id.</summary>
        public CommandBars(Action<int> run) { this.run = run; }
        public int Count => items.Count;
        public CommandBar this[object Index] => Index is string n ? items.First(b => b.Name == n) : items[Convert.ToInt32(Index) - 1];

        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            var bar = new CommandBar(this, Name as string ?? "Custom " + (items.Count + 1), run);
            items.Add(bar);
            return bar;
        }

        internal void Remove(CommandBar bar) => items.Remove(bar);
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        /// <summary>
        /// Type, Tag, Visible and Recursive are ignored, and a new control with the given Id is
        /// always returned, never null. Office returns Nothing when no control matches.
        /// </summary>
        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null)
            => new CommandBarControl(System.Convert.ToInt32(Id), run);
    }

    public class CommandBar
    {
        private readonly CommandBars owner;
        internal CommandBar(CommandBars owner, string name, Action<int> run) { this.owner = owner; Name = name; Controls = new CommandBarControls(run); }
        public string Name { get; }
        public CommandBarControls Controls { get; }
        public void Delete() => owner.Remove(this);
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly Action<int> run;
        private readonly List<CommandBarControl> items = new List<CommandBarControl>();
        internal CommandBarControls(Action<int> run) { this.run = run; }
        public int Count => items.Count;

        /// <summary>
        /// Before and Temporary are ignored, and the control is always appended at the end, unlike
        /// Office, which inserts it before the given position.
        /// </summary>
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            var c = new CommandBarControl(Opt(Id), run);
            items.Add(c);
            return c;
        }

        private static int Opt(object o) => o == null || o is System.Reflection.Missing ? 1 : Convert.ToInt32(o);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class CommandBarControl
    {
        private readonly Action<int> run;
        internal CommandBarControl(int id, Action<int> run) { Id = id; this.run = run; }
        public int Id { get; }
        public void Execute() => run(Id);
    }
}

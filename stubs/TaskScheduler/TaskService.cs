// Stand-in for the Windows Task Scheduler and the TaskScheduler package's Microsoft.Win32.TaskScheduler API over it
// (the package's TaskService fails on Linux: "library version cannot be determined"). Only the members the
// updater calls. RegisterTaskDefinition stores the task as a text file <name>.task in the folder named by the
// environment variable TASKS_FOLDER (default: <LocalApplicationData>/Tasks), the way the service keeps its tasks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    /// <summary>
    /// Only ServiceAccount exists here; the library's enum also has Password, S4U,
    /// InteractiveToken, Group and others.
    /// </summary>
    public enum TaskLogonType { ServiceAccount }

    public enum TaskRunLevel { LUA, Highest }

    public class TaskService
    {
        public static TaskService Instance { get; } = new TaskService();

        public TaskFolder RootFolder { get; } = new TaskFolder();

        public TaskDefinition NewTask() => new TaskDefinition();
    }

    public class TaskFolder
    {
        public static string StoreFolder =>
            Environment.GetEnvironmentVariable("TASKS_FOLDER") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Tasks");

        /// <summary>
        /// Returns nothing here, whereas the library's RegisterTaskDefinition returns the
        /// registered Task and also has overloads that take a user, password and logon type.
        /// </summary>
        public void RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            var lines = new List<string>
            {
                "Author: " + definition.RegistrationInfo.Author,
                "Description: " + definition.RegistrationInfo.Description,
                $"Principal: {definition.Principal.UserId} {definition.Principal.LogonType} {definition.Principal.RunLevel}",
                "StartWhenAvailable: " + definition.Settings.StartWhenAvailable,
            };
            lines.AddRange(definition.Actions.Select(a => $"Exec: {a.Path} {a.Arguments} {a.WorkingDirectory}".TrimEnd()));
            lines.AddRange(definition.Triggers.Select(t => $"{t.GetType().Name}: start {t.StartBoundary:s} repeat {t.Repetition.Interval}" +
                (t is DailyTrigger d ? $" every {d.DaysInterval} day(s)" : "")));
            Directory.CreateDirectory(StoreFolder);
            File.WriteAllLines(Path.Combine(StoreFolder, path + ".task"), lines);
        }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public List<ExecAction> Actions { get; } = new List<ExecAction>();
        public List<Trigger> Triggers { get; } = new List<Trigger>();
        public TaskSettings Settings { get; } = new TaskSettings();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
    }

    public class RegistrationInfo
    {
        public string Author { get; set; }
        public string Description { get; set; }
    }

    public class TaskSettings
    {
        public bool StartWhenAvailable { get; set; }
    }

    public class TaskPrincipal
    {
        public string UserId { get; set; }
        public TaskLogonType LogonType { get; set; }
        public TaskRunLevel RunLevel { get; set; }
    }

    public class ExecAction
    {
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public string Path { get; }
        public string Arguments { get; }
        public string WorkingDirectory { get; }
    }

    public class RepetitionPattern
    {
        public TimeSpan Interval { get; set; }
    }

    public abstract class Trigger
    {
        public DateTime StartBoundary { get; set; } = DateTime.Now;
        public RepetitionPattern Repetition { get; } = new RepetitionPattern();
    }

    public class TimeTrigger : Trigger
    {
    }

    public class DailyTrigger : Trigger
    {
        public short DaysInterval { get; set; }
    }
}

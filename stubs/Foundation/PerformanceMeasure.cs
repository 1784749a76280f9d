// Stand-in for the foundation library's performance timing (Interface.Foundation.Common.PerformanceMeasure):
// times nested calls per thread as a tree of LinkedMethod nodes, keeps a short history of top-level
// calls and aggregates call counts and times per layer and name.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;

namespace Interface.Foundation.Common.PerformanceMeasure
{
    public enum Layer
    {
        API, Business, BusinessLogic, Client, ClientAPI, ClientApi, Component, DotNetAPI, DotNetAPIInternal,
        DotNetManager, ListerLayer, Logic, Manager, ManagerCall, Proxy, UI, WebAPI
    }

    [DataContract]
    public class MeasuredMethod
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>UTC start.</summary>
        [DataMember] public DateTime Enter { get; set; }
        /// <summary>UTC end.</summary>
        [DataMember] public DateTime Leave { get; set; }
    }

    /// <summary>One timed call and the calls made inside it.</summary>
    [DataContract]
    public class LinkedMethod
    {
        public LinkedMethod()
        {
            Children = new List<LinkedMethod>();
        }

        [DataMember] public MeasuredMethod Method { get; set; }
        [DataMember] public List<LinkedMethod> Children { get; set; }

        [DataMember]
        public int TotalNodes
        {
            get
            {
                int total = 1;
                if (Children != null)
                {
                    foreach (LinkedMethod child in Children)
                    {
                        total += child.TotalNodes;
                    }
                }
                return total;
            }
            set { }
        }
    }

    /// <summary>The calls being timed on one thread.</summary>
    public class ExecuteImpl
    {
        private readonly Stack<LinkedMethod> m_open = new Stack<LinkedMethod>();

        /// <summary>The outermost call last started on this thread.</summary>
        public LinkedMethod TopLevel { get; private set; }

        internal LinkedMethod Current
        {
            get { return m_open.Count == 0 ? null : m_open.Peek(); }
        }

        internal LinkedMethod Enter(string name, string description)
        {
            LinkedMethod node = new LinkedMethod { Method = new MeasuredMethod { Name = name, Description = description, Enter = DateTime.UtcNow } };
            if (m_open.Count == 0)
            {
                TopLevel = node;
            }
            else
            {
                m_open.Peek().Children.Add(node);
            }
            m_open.Push(node);
            return node;
        }

        internal bool Leave(LinkedMethod node)
        {
            node.Method.Leave = DateTime.UtcNow;
            m_open.Pop();
            return m_open.Count == 0;
        }
    }

    public class PerformanceHistory
    {
        internal const int MaxEntries = 200;
        private readonly List<LinkedMethod> m_history = new List<LinkedMethod>();

        public IEnumerable<LinkedMethod> History
        {
            get { lock (m_history) { return m_history.ToArray(); } }
        }

        internal void Add(LinkedMethod item)
        {
            lock (m_history)
            {
                m_history.Add(item);
                if (m_history.Count > MaxEntries)
                {
                    m_history.RemoveAt(0);
                }
            }
        }

        internal void Clear()
        {
            lock (m_history) { m_history.Clear(); }
        }
    }

    /// <summary>Serializable: the PerformanceStatistics page keeps a list of these in its view state.</summary>
    [Serializable]
    public class PerformanceStatistic
    {
        public Layer Layer { get; internal set; }
        public string Name { get; internal set; }
        public int Count { get; internal set; }
        public TimeSpan TotalTime { get; internal set; }
    }

    public static class PerformanceStatistics
    {
        private static readonly Dictionary<string, PerformanceStatistic> s_data = new Dictionary<string, PerformanceStatistic>();

        public static List<PerformanceStatistic> StatisticsData
        {
            get { lock (s_data) { return new List<PerformanceStatistic>(s_data.Values); } }
        }

        internal static void Add(Layer layer, string name, TimeSpan elapsed)
        {
            lock (s_data)
            {
                PerformanceStatistic statistic;
                string key = layer + "|" + name;
                if (!s_data.TryGetValue(key, out statistic))
                {
                    statistic = new PerformanceStatistic { Layer = layer, Name = name };
                    s_data.Add(key, statistic);
                }
                statistic.Count++;
                statistic.TotalTime += elapsed;
            }
        }

        public static void ClearAll()
        {
            lock (s_data) { s_data.Clear(); }
        }
    }

    /// <summary>Writes a call tree as indented text.</summary>
    public class OutputTextFormatter
    {
        public virtual void Format(StringBuilder sb, LinkedMethod node, int depth)
        {
            if (node.Method != null)
            {
                sb.Append(' ', depth * 2).Append(node.Method.Name).Append(" (").Append(node.Method.Description).Append(") ")
                  .Append((node.Method.Leave - node.Method.Enter).TotalMilliseconds.ToString("0.###")).AppendLine(" ms");
            }
            foreach (LinkedMethod child in node.Children)
            {
                Format(sb, child, depth + 1);
            }
        }
    }

    public static class PerformanceMeasure
    {
        public static readonly ThreadLocal<ExecuteImpl> CurrentExecuteImpl = new ThreadLocal<ExecuteImpl>(() => new ExecuteImpl());

        public static readonly PerformanceHistory HistoryData = new PerformanceHistory();

        /// <summary>The API server the timed calls go to (for reports).</summary>
        public static string ApiServer { get; set; }

        public static void Execute(string name, string description, Action action)
        {
            Run(null, name, description, action);
        }

        public static void Execute(string name, string description, Action action, string token)
        {
            Run(null, name, description, action);
        }

        public static void Execute(Layer layer, string name, Action action)
        {
            Run(null, name, null, action);
        }

        public static void Execute(Layer layer, string name, string description, Action action)
        {
            Run(null, name, description, action);
        }

        public static void ExecuteAndAggregate(Layer layer, string name, Action action)
        {
            Run(layer, name, null, action);
        }

        public static void ExecuteAndAggregate(Layer layer, string name, Action action, string token)
        {
            Run(layer, name, null, action);
        }

        public static void ExecuteAndAggregate(Layer layer, string name, string description, Action action)
        {
            Run(layer, name, description, action);
        }

        public static void ExecuteAndAggregate(Layer layer, string name, string description, Action action, string token)
        {
            Run(layer, name, description, action);
        }

        /// <summary>Adds a call tree measured elsewhere (e.g. on the server) under the current call.</summary>
        public static void AppendToCurentMethod(LinkedMethod method)
        {
            LinkedMethod current = CurrentExecuteImpl.Value.Current;
            if (method != null && current != null)
            {
                current.Children.Add(method);
            }
        }

        public static string ToString(LinkedMethod method, OutputTextFormatter formatter)
        {
            StringBuilder sb = new StringBuilder();
            if (method != null)
            {
                formatter.Format(sb, method, 0);
            }
            return sb.ToString();
        }

        public static void ClearAll()
        {
            HistoryData.Clear();
            PerformanceStatistics.ClearAll();
        }

        private static void Run(Layer? layer, string name, string description, Action action)
        {
            ExecuteImpl impl = CurrentExecuteImpl.Value;
            LinkedMethod node = impl.Enter(name, description);
            try
            {
                action();
            }
            finally
            {
                bool topLevel = impl.Leave(node);
                if (layer.HasValue)
                {
                    PerformanceStatistics.Add(layer.Value, name, node.Method.Leave - node.Method.Enter);
                }
                if (topLevel)
                {
                    HistoryData.Add(node);
                }
            }
        }
    }
}

namespace Interface.Foundation.Common.PerformanceMeasure.Attribute
{
    /// <summary>Marks classes and methods for timing; None excludes them.</summary>
    public static class PerformanceMeasured
    {
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
        public sealed class NoneAttribute : System.Attribute
        {
        }
    }
}

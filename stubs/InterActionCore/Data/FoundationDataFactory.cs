// Stands in for the foundation's data adapter (Interface.Foundation.Data.Adapters), which runs the server's
// own count statements over the in-memory CoreTables, and for the core's locale data set
// (ZalsaRen.InterAction.API.Data.DataSets).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Interface.Foundation.Data.Builders;
using ZalsaRen.InterAction.API.Data;

namespace Interface.Foundation.Data.Adapters
{
    public class FoundationDataFactory
    {
        public FoundationDataAdapter CreateFoundationDataAdapter()
        {
            return new FoundationDataAdapter();
        }
    }

    /// <summary>Runs "SELECT COUNT(*) FROM table [WHERE column = 'value' [AND ...]]" over CoreTables.</summary>
    public class FoundationDataAdapter
    {
        private static readonly Regex CountStatement = new Regex(@"^SELECT COUNT\(\*\) FROM (\w+)(?: WHERE (.*))?$", RegexOptions.IgnoreCase);
        private static readonly Regex Condition = new Regex(@"^(\w+) = '((?:[^']|'')*)'$");

        public object ExecuteScalar(SQLStringBuilder statement)
        {
            Match match = CountStatement.Match(statement.ToString().Trim());
            if (!match.Success)
            {
                throw new System.NotSupportedException("The data stand-in runs only counts: " + statement);
            }
            var conditions = match.Groups[2].Success
                ? Regex.Split(match.Groups[2].Value, " AND ").Select(c => Condition.Match(c.Trim())).ToList()
                : new List<Match>();
            return CoreTables.Rows(match.Groups[1].Value).Count(row => conditions.All(c =>
            {
                string value;
                return row.TryGetValue(c.Groups[1].Value, out value) && value == c.Groups[2].Value.Replace("''", "'");
            }));
        }
    }
}

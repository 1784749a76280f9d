// Stand-in for the foundation library's SQL text builder (Interface.Foundation.Data.Builders):
// builds simple SELECT statements and constant true/false expressions.
using System.Text;

namespace Interface.Foundation.Data.Builders
{
    public enum SQLStringType
    {
        Default
    }

    public enum WhereOperator
    {
        Equal, NotEqual, LessThan, GreaterThan
    }

    /// <summary>A piece of SQL condition text.</summary>
    public class SQLExpression
    {
        public SQLExpression(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public static class SQLStringValue
    {
        /// <summary>Quotes a string for a SQL statement, doubling inner quotes.</summary>
        public static string WrapStringValueForSQLStatement(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
    }

    public class SQLStringBuilder
    {
        private readonly StringBuilder m_fields = new StringBuilder();
        private readonly StringBuilder m_where = new StringBuilder();
        private string m_from;

        public SQLStringBuilder(SQLStringType type)
        {
            Type = type;
        }

        public SQLStringType Type { get; private set; }

        /// <summary>The COUNT(*) field.</summary>
        public string CountField
        {
            get { return "COUNT(*)"; }
        }

        public void AppendField(string field)
        {
            m_fields.Append(m_fields.Length == 0 ? string.Empty : ", ").Append(field);
        }

        /// <summary>Sets the table (a name, or an enum member naming it).</summary>
        public void AppendFrom(object table)
        {
            m_from = table.ToString();
        }

        /// <summary>Adds "field op value" to the WHERE clause; the value is SQL text (already quoted).
        /// It joins earlier conditions with AND, or with OR when andCondition is false.</summary>
        public void AppendWhere(object field, WhereOperator op, string value, bool andCondition)
        {
            m_where.Append(m_where.Length == 0 ? string.Empty : andCondition ? " AND " : " OR ").Append(field).Append(' ')
                .Append(OperatorText(op)).Append(' ').Append(value);
        }

        public SQLExpression CreateSQLTrueExpression()
        {
            return new SQLExpression("1 = 1");
        }

        public SQLExpression CreateSQLFalseExpression()
        {
            return new SQLExpression("1 = 0");
        }

        public override string ToString()
        {
            StringBuilder sql = new StringBuilder("SELECT ").Append(m_fields.ToString());
            if (m_from != null)
            {
                sql.Append(" FROM ").Append(m_from);
            }
            if (m_where.Length > 0)
            {
                sql.Append(" WHERE ").Append(m_where.ToString());
            }
            return sql.ToString();
        }

        private static string OperatorText(WhereOperator op)
        {
            switch (op)
            {
                case WhereOperator.NotEqual: return "<>";
                case WhereOperator.LessThan: return "<";
                case WhereOperator.GreaterThan: return ">";
                default: return "=";
            }
        }
    }
}

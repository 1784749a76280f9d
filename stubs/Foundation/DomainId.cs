// Stand-in for the foundation library's DomainId (Interface.Foundation.Common), which is not part of
// the project and not served by any registry. Written from its callers in 004-009.
// Text form (the wire format, since 008 carries ids as strings):
//   single id "123"; dual id "aux.source"; class-typed id "ClassType:123" or "ClassType:aux.source".
// Parse(x.ToString()) equals x. Type is the shape of the id; the domain kinds that the server
// validators name are aliases of the shape their ids take.
using System;
using System.Globalization;
using System.Threading;

namespace Interface.Foundation.Common
{
    public class DomainId
    {
        public enum IdType
        {
            Undefined = 0,
            Regular = Undefined, Int32 = Undefined, Id = Undefined, Activity = Undefined, Backoffice = Undefined,
            CategoryId = Undefined,
            Database = Undefined, GuidId = Undefined, V4Guid = Undefined,
            DualId = 1,
            Folder = DualId, ReportId = DualId, Guid = DualId, Cne = DualId, FolderClass = DualId, SystemRecord = DualId, AddressBookId = DualId, Display = DualId,
            ClassTypeId = 2,
            Contact = ClassTypeId, Cnt = ClassTypeId, CompanyContactId = ClassTypeId,
            Firm = ClassTypeId, FirmContact = ClassTypeId, SystemId = ClassTypeId
        }

        public static class DomainIdClassType
        {
            public const string UserContact = "UserContact";
            public const string FirmContact = "FirmContact";

            public static bool IsKnownType(string classType)
            {
                return classType == UserContact || classType == FirmContact;
            }

            public static bool IsKnownType(DomainId id)
            {
                return id != null && IsKnownType(id.ClassType);
            }
        }

        private static int s_lastNewId;

        private readonly int m_singleId;
        private readonly DualId m_dualId;
        private readonly string m_classType;

        public DomainId(int id)
        {
            m_singleId = id;
        }

        public DomainId(int aux, int source) : this(new DualId(aux, source))
        {
        }

        public DomainId(DualId dualId)
        {
            m_dualId = dualId ?? DualId.Zero;
        }

        public DomainId(string classType, int id) : this(id)
        {
            m_classType = classType;
        }

        public DomainId(string classType, int aux, int source) : this(classType, new DualId(aux, source))
        {
        }

        public DomainId(string classType, DualId dualId) : this(dualId)
        {
            m_classType = classType;
        }

        /// <summary>A new id, not yet known to the server (negative, unique in this process).</summary>
        public static DomainId GetNew
        {
            get { return new DomainId(Interlocked.Decrement(ref s_lastNewId)); }
        }

        /// <summary>The id that names no object ("0").</summary>
        public static DomainId Null
        {
            get { return new DomainId(0); }
        }

        public int SingleId
        {
            get { return m_singleId; }
        }

        public DualId DualId
        {
            get { return m_dualId ?? DualId.Zero; }
        }

        public string ClassType
        {
            get { return m_classType; }
        }

        public IdType Type
        {
            get
            {
                if (m_classType != null)
                {
                    return IdType.ClassTypeId;
                }
                return m_dualId != null ? IdType.DualId : IdType.Undefined;
            }
        }

        public static implicit operator DomainId(int id)
        {
            return new DomainId(id);
        }

        public static DomainId Parse(string text)
        {
            DomainId id;
            if (!TryParse(text, out id))
            {
                throw new FormatException("Not a valid DomainId: '" + text + "'");
            }
            return id;
        }

        public static bool TryParse(string text, out DomainId id)
        {
            id = null;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            string classType = null;
            string rest = text.Trim();
            int colon = rest.IndexOf(':');
            if (colon >= 0)
            {
                classType = rest.Substring(0, colon);
                rest = rest.Substring(colon + 1);
                if (classType.Length == 0)
                {
                    return false;
                }
            }
            int dot = rest.IndexOf('.');
            if (dot >= 0)
            {
                int aux, source;
                if (!TryParseInt(rest.Substring(0, dot), out aux) || !TryParseInt(rest.Substring(dot + 1), out source))
                {
                    return false;
                }
                id = new DomainId(classType, new DualId(aux, source));
                return true;
            }
            int single;
            if (!TryParseInt(rest, out single))
            {
                return false;
            }
            id = new DomainId(classType, single);
            return true;
        }

        private static bool TryParseInt(string text, out int value)
        {
            return int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
        }

        public override string ToString()
        {
            string value = m_dualId != null
                ? m_dualId.Aux.ToString(CultureInfo.InvariantCulture) + "." + m_dualId.Source.ToString(CultureInfo.InvariantCulture)
                : m_singleId.ToString(CultureInfo.InvariantCulture);
            return m_classType == null ? value : m_classType + ":" + value;
        }

        public override bool Equals(object obj)
        {
            DualId dual = obj as DualId;
            if (dual != null)
            {
                return m_dualId != null && m_dualId.Equals(dual);
            }
            DomainId other = obj as DomainId;
            return !ReferenceEquals(other, null)
                && m_singleId == other.m_singleId
                && Equals(m_dualId, other.m_dualId)
                && string.Equals(m_classType, other.m_classType, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public static bool operator ==(DomainId left, DomainId right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(DomainId left, DomainId right)
        {
            return !(left == right);
        }
    }

    /// <summary>Subclass built from a plain integer id (same value semantics as DomainId).</summary>
    public class DomainIdSingleInt : DomainId
    {
        public DomainIdSingleInt(int id) : base(id)
        {
        }
    }

    /// <summary>Two-part id (aux, source).</summary>
    public class DualId
    {
        public static readonly DualId Zero = new DualId(0, 0);

        public DualId(int aux, int source)
        {
            Aux = aux;
            Source = source;
        }

        public int Aux { get; private set; }

        public int Source { get; private set; }

        public bool IsEmpty()
        {
            return Aux == 0 && Source == 0;
        }

        public override bool Equals(object obj)
        {
            DualId other = obj as DualId;
            return other != null && other.Aux == Aux && other.Source == Source;
        }

        public override int GetHashCode()
        {
            return (Aux * 397) ^ Source;
        }
    }
}

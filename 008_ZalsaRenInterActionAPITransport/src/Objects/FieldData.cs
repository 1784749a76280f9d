/*
 * Defines field values on the wire: an abstract base holding a definition id and a value list, and
 * AdditionalFieldData, whose SingleValue property is not a data member and only reads or replaces
 * that list.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;

using ZalsaRen.InterAction.API.Common;

#endregion

namespace ZalsaRen.InterAction.API.Transport.Objects
{
    [DataContract(Namespace = Constants.NamespaceTransport, Name = "FieldData")]
    public abstract class FieldData : TransportDataObject
    {
        [DataMember(Order = 1)]
        public string DefinitionId { get; set; }

        [DataMember(Order = 1)]
        public List<FieldValueData> Values { get; set; }
    }

    [DataContract(Namespace = Constants.NamespaceTransport, Name = "AdditionalFieldData")]
    public class AdditionalFieldData : FieldData
    {
        public FieldValueData SingleValue
        {
            get
            {
                // First element, or null when Values is null or empty.
                if (Values != null && Values.Count > 0)
                {
                    return Values[0];
                }

                return null;
            }
            set
            {
                if (value != null)
                {
                    // A non-empty list is swapped for a new one rather than cleared, while an
                    // empty list is reused; for example [a, b] then set c gives a new [c].
                    if (Values == null || Values.Count != 0)
                    {
                        // NOTE: Values is only ever 0 or 1 item.
                        Values = new List<FieldValueData>(1);
                    }

                    Values.Add(value);
                }
                else
                {
                    Values = null;
                }
            }
        }
    }
}

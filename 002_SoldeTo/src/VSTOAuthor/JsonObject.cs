using System.Collections.Generic;

namespace SoldeTo.VSTOAuthor
{
    /// <summary>
    /// A JSON object built entry by entry for a request body; serializes as an object.
    /// </summary>
    public class JsonObject : Dictionary<string, object>
    {
        public void Add(KeyValuePair<string, object> entry)
        {
            Add(entry.Key, entry.Value);
        }
    }

    /// <summary>
    /// A JSON array built item by item for a request body.
    /// </summary>
    public class JsonArray : List<object>
    {
    }
}

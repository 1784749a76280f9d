// Stands in for the web API's database: the in-memory data the stand-in server answers from.
// Loaded from the optional data file (same shape as Data below) and changed by the add-in's calls.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SoldeToWebApi
{
    public class Store
    {
        public JObject Data { get; }

        public Store(JObject data)
        {
            Data = data;
        }

        /// <summary>A named list, created empty when the data file has none.</summary>
        public JArray List(string name)
        {
            if (!(Data[name] is JArray list))
            {
                list = new JArray();
                Data[name] = list;
            }
            return list;
        }

        /// <summary>A named object, created empty when the data file has none.</summary>
        public JObject Object(string name)
        {
            if (!(Data[name] is JObject obj))
            {
                obj = new JObject();
                Data[name] = obj;
            }
            return obj;
        }

        public JObject Find(string list, int id)
        {
            return List(list).OfType<JObject>().FirstOrDefault(x => (int?)x["Id"] == id);
        }

        public int NextId(string list)
        {
            return List(list).OfType<JObject>().Select(x => (int?)x["Id"] ?? 0).DefaultIfEmpty(0).Max() + 1;
        }
    }
}

// Stands in for the package RestSharp.Serializers.NewtonsoftJson (not served at a version that goes with
// RestSharp 112): UseNewtonsoftJson() on the serializer configuration, reading and writing JSON with Newtonsoft.Json.
using Newtonsoft.Json;
using RestSharp.Serializers;

namespace RestSharp.Serializers.NewtonsoftJson
{
    public class JsonNetSerializer : IRestSerializer, ISerializer, IDeserializer
    {
        private readonly JsonSerializerSettings settings;
        /// <summary>
        /// Without settings, Newtonsoft's plain defaults apply, so names stay as declared and nulls
        /// are written, where the package's own defaults camel-case names and leave nulls out.
        /// </summary>
        public JsonNetSerializer(JsonSerializerSettings settings = null) { this.settings = settings ?? new JsonSerializerSettings(); }

        public ContentType ContentType { get; set; } = ContentType.Json;
        public ISerializer Serializer => this;
        public IDeserializer Deserializer => this;
        public string[] AcceptedContentTypes => ContentType.JsonAccept;
        public SupportsContentType SupportsContentType => contentType => contentType.Value.Contains("json");
        public DataFormat DataFormat => DataFormat.Json;

        public string Serialize(object obj) => obj == null ? null : JsonConvert.SerializeObject(obj, settings);
        public string Serialize(Parameter bodyParameter) => Serialize(bodyParameter.Value);
        public T Deserialize<T>(RestResponse response) => response.Content == null ? default : JsonConvert.DeserializeObject<T>(response.Content, settings);
    }

    public static class SerializerConfigExtensions
    {
        public static SerializerConfig UseNewtonsoftJson(this SerializerConfig config, JsonSerializerSettings settings = null) =>
            config.UseSerializer(() => new JsonNetSerializer(settings));
    }
}

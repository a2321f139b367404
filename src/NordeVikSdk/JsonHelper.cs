/*
 * A shared instance turns JSON text into a typed object through Json.NET.
 */
using Newtonsoft.Json;

namespace NordevikSdk
{
    public class JsonHelper
    {
        public static JsonHelper Instance { get; } = new JsonHelper();

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

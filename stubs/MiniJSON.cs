// Stand-in for MiniJSON, outside JSON code: hands on to System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Serialize(object obj) => JsonSerializer.Serialize(obj, options);
    }
}

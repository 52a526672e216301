// Stand-in for Unity's UnityEngine.JsonUtility (not Unity's code): FromJson hands the text on to
// System.Text.Json with fields included, as Unity fills an object's serialized fields from JSON.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        // Empty text gives the default value; text that is not valid JSON for T throws ArgumentException.
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }
            try
            {
                return JsonSerializer.Deserialize<T>(json, s_Options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }
}

// Stand-in for the AnyThink ad SDK's ATCallbackInfo (not the SDK's code): the ad's details, read
// from the JSON text the SDK (or the game) passes. Only the fields the game reads.
using System.Globalization;
using System.Text.Json;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo
    {
        public readonly int network_firm_id;
        public readonly double adsource_price;
        public readonly int segment_id;
        public readonly string network_placement_id;
        public readonly string sub_channel;

        public ATCallbackInfo(string callbackJson)
        {
            using (JsonDocument doc = JsonDocument.Parse(callbackJson))
            {
                JsonElement root = doc.RootElement;
                network_firm_id = (int)Number(root, "network_firm_id");
                adsource_price = Number(root, "adsource_price");
                segment_id = (int)Number(root, "segment_id");
                network_placement_id = Text(root, "network_placement_id");
                sub_channel = Text(root, "sub_channel");
            }
        }

        static double Number(JsonElement root, string name)
        {
            JsonElement v;
            double d;
            if (!root.TryGetProperty(name, out v)) return 0;
            if (v.ValueKind == JsonValueKind.Number) return v.GetDouble();
            if (v.ValueKind == JsonValueKind.String && double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return 0;
        }

        static string Text(JsonElement root, string name)
        {
            JsonElement v;
            if (!root.TryGetProperty(name, out v) || v.ValueKind == JsonValueKind.Null) return "";
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
        }
    }
}

/*
 * Bundles layout settings for each part of a native ad view, one ATNativeItemProperty per part,
 * all public fields that the caller assigns.
 */
namespace AnyThinkAds.Api
{
    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty;
        public ATNativeItemProperty appIconProperty;
        public ATNativeItemProperty mainImageProperty;
        public ATNativeItemProperty titleProperty;
        public ATNativeItemProperty descProperty;
        public ATNativeItemProperty adLogoProperty;
        public ATNativeItemProperty ctaButtonProperty;
        public ATNativeItemProperty dislikeButtonProperty;
    }
}

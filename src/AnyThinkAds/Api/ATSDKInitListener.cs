/*
 * Reports the SDK initialization outcome: success with no data, failure with a message.
 */
namespace AnyThinkAds.Api
{
    public interface ATSDKInitListener
    {
        void initSuccess();

        void initFail(string message);
    }
}

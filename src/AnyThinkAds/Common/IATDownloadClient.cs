/*
 * Interface whose only member registers an ATDownloadAdListener on the implementer.
 */
using AnyThinkAds.Api;

namespace AnyThinkAds.Common
{
    public interface IATDownloadClient
    {
        //for internal only
        void setListener(ATDownloadAdListener listener);
    }
}

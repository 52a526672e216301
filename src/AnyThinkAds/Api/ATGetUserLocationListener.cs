/*
 * Single callback delivering the backend's region result as an integer code.
 */
namespace AnyThinkAds.Api
{
    public interface ATGetUserLocationListener
    {
        /// <summary>
        /// 从后台获取用户所在地区（国内、国外）
        /// </summary>
        /// <param name="location">0：表示国内，1：表示国外</param>
        void didGetUserLocation(int location);
    }

}

/*
 * Callback contract for an area lookup. onArea delivers a JSON result string on success and
 * onError a message on failure; implementers must handle both.
 */
namespace AnyThinkAds.Api
{
    public interface ATGetAreaListener
    {
        /// <summary>
        /// 返回地域位置结果
        /// </summary>
        /// <param name="area">地域位置结果Json字符串，包括Country、ProvinceCode、Province、CityCode、City、District、AMapAdCode字段</param>
        void onArea(string area);

        /// <summary>
        /// 接口调用失败回调
        /// </summary>
        /// <param name="message">错误信息描述</param>
        void onError(string message);
    }
}

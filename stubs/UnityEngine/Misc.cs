// Stand-ins (not Unity's code) for WWW (a real HTTP GET in the background that a coroutine can
// yield on), SceneManager (the game has one scene: loading does nothing) and the drag-event types.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool m_Done;
        string m_Text = "";
        string m_Error;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage r = await s_Client.GetAsync(url))
                    {
                        string body = await r.Content.ReadAsStringAsync();
                        if (r.IsSuccessStatusCode) m_Text = body;
                        else m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    m_Error = e.GetBaseException().Message;
                }
                m_Done = true;
            });
        }

        public bool isDone => m_Done;

        /// <summary>The body once done ("" before, or on error).</summary>
        public string text => m_Done ? m_Text : "";

        /// <summary>null unless the request failed.</summary>
        public string error => m_Done ? m_Error : null;

        // The stand-in's request holds nothing once done (the HttpClient is shared).
        public void Dispose()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => new AsyncOperation();
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class PointerEventData
    {
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.Networking
{
    // HttpScript names this namespace but uses nothing from it.
    internal static class NetworkingNamespace
    {
    }
}

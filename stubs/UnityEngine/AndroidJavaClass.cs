// Stand-in for Unity's UnityEngine.AndroidJavaClass (not Unity's code), playing the app's Java side:
// the bridge class's static postMessage(json) answers a frame later the way the Java side does, with
// UnitySendMessage to the GameObject "MySentManager", method "OnMessageReceive", and the reply
// {"handler": <the request's handler>, "data": {}}. Every action succeeds (this stands in for the
// WeChat sign-in).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (!className.EndsWith(".UnityBridge") || methodName != "postMessage" || args.Length != 1 || !(args[0] is string))
                throw new InvalidOperationException("The Java side stand-in has no static " + methodName + " on " + className);
            string handler;
            using (JsonDocument request = JsonDocument.Parse((string)args[0]))
                handler = request.RootElement.GetProperty("handler").GetString();
            string reply = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "handler", handler },
                { "data", new Dictionary<string, object>() },
            });
            EngineLoop.Schedule(0f, () => UnitySendMessage("MySentManager", "OnMessageReceive", reply));
        }

        // The stand-in holds no Java reference, so there is nothing to release.
        public void Dispose()
        {
        }

        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
                Debug.LogError("UnitySendMessage: object " + objectName + " not found");
            else
                target.SendMessage(methodName, message);
        }
    }
}

// Stand-in for the TORVONO and KHD analytics plug-ins (FlurryAnalytics with
// SingletonCrossSceneAutoCreate): nothing is sent; events are recorded in a list.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TORVONO
{
    /// <summary>Instance creates the component on a kept object the first time it is asked for.</summary>
    public class SingletonCrossSceneAutoCreate<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).FullName);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class FlurryAnalytics : SingletonCrossSceneAutoCreate<FlurryAnalytics>
    {
        public readonly List<string> Events = new List<string>();

        public void LogEvent(string eventName) { Events.Add(eventName); }

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            Events.Add(eventName + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value)));
        }
    }
}

namespace KHD
{
    public class SingletonCrossSceneAutoCreate<T> : TORVONO.SingletonCrossSceneAutoCreate<T> where T : MonoBehaviour { }

    public class FlurryAnalytics : SingletonCrossSceneAutoCreate<FlurryAnalytics>
    {
        public readonly List<string> Events = new List<string>();

        public void LogEvent(string eventName) { Events.Add(eventName); }

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            Events.Add(eventName + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value)));
        }
    }
}

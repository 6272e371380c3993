using UnityEngine;

namespace TapjoyUnity.Internal
{
    /// <summary>
    /// Installs the native Android bindings as soon as this component wakes up.
    /// </summary>
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Installs the Android bindings in Awake so they exist before any Start callback uses
        /// Tapjoy.
        /// </summary>
        private void Awake()
        {
            ApiBindingAndroid.Install();
        }
    }
}

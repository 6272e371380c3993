// Stand-in for the Tapjoy plug-in (TapjoyUnity): no native SDK; installing the Android binding is
// recorded.
namespace TapjoyUnity
{
    public abstract class TapjoyRuntimeCallbacks
    {
        public abstract string GetFyberUserId();
    }
}

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static bool Installed { get; private set; }

        public static void Install() { Installed = true; }
    }
}

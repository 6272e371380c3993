namespace TapjoyUnity
{
    /// <summary>
    /// Supplies the Fyber user ID to the Tapjoy runtime.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /// <summary>
        /// Returns an empty Fyber user ID to the Tapjoy runtime.
        /// </summary>
        public override string GetFyberUserId()
        {
            return string.Empty;
        }
    }
}

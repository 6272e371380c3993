using System;

namespace GoogleMobileAds.Api
{
    // Defines the Event arguments type that are passed in an AdFailedToLoad event.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // Defines the error message produced when the ad fails to load.
        public string Message { get; set; }
    }
}

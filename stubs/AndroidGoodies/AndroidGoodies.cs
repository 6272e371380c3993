// Stand-in for the Android Goodies plug-in (DeadMosquito.AndroidGoodies): off Android no package
// is installed, and an e-mail is sent by opening a mailto URL.
using System;
using UnityEngine;

namespace DeadMosquito.AndroidGoodies
{
    public static class AndroidUtils
    {
        public static bool IsPackageInstalled(string package) { return false; }
    }

    public static class AndroidShare
    {
        public static void SendEmail(string[] recipients, string subject, string body, bool withChooser = true, string chooserTitle = "")
        {
            Application.OpenURL("mailto:" + string.Join(",", recipients) + "?subject=" + Uri.EscapeDataString(subject) +
                "&body=" + Uri.EscapeDataString(body));
        }
    }
}

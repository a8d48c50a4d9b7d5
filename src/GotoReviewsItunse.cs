/*
 * Calls a native function linked into the app, but only when running as the iPhone player.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GotoReviewsItunse {
    [DllImport("__Internal")]
    private static extern void _GoToReviewsItunse();
    public static void GoToReviewsItunse()
    {
        // On every other platform the call does nothing.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
            _GoToReviewsItunse();
    }
}

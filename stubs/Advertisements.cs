// Stand-in for the ad network (UnityEngine.Advertisements): a plain stand-in with no ads. A
// video is ready unless a test sets ready to false; a shown video ends at once as watched, and
// an interstitial just returns.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Whether a video is ready; only a test sets it.</summary>
        public static bool ready = true;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Debug.Log("Ad " + placementId + (ready ? " shown" : " not ready"));
            showOptions?.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

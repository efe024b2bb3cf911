/*
 * Wraps a Java ad object held through Unity's AndroidJavaObject and forwards dislike-dialog calls
 * to it by Java method name.
 */
namespace ByteDance.Union
{
    using UnityEngine;

    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            // The C# listener is wrapped in a DislikeInteractionCallback before it is handed to
            // the Java setter.
            var callback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}

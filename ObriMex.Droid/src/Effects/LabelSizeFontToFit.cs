/*
 * Platform effect registered as "ObriMex.LabelSizeFontToFitEffect". It adds a
 * ShrinkTextOnLayoutChangeListener to a label's native TextView so the text size is recomputed on
 * each layout change, and removes it on detach. Preserve keeps the members from being stripped by
 * the linker.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("ObriMex")]
[assembly: ExportEffect(typeof(ObriMex.Droid.Effects.LabelSizeFontToFit), "LabelSizeFontToFitEffect")]
namespace ObriMex.Droid.Effects
{
    [Preserve(AllMembers = true)]
    public class LabelSizeFontToFit : PlatformEffect
    {
        /// <summary>
        /// Kept so OnDetached removes the same instance it added.
        /// </summary>
        ShrinkTextOnLayoutChangeListener listener;

        protected override void OnAttached()
        {
            TextView textView = Control as TextView;
            Xamarin.Forms.Label label = Element as Xamarin.Forms.Label;

            if (textView == null) return;

            textView.AddOnLayoutChangeListener(listener = new ShrinkTextOnLayoutChangeListener(textView, label));
        }

        protected override void OnDetached()
        {
            TextView textView = Control as TextView;
            if (textView == null) return;

            textView.RemoveOnLayoutChangeListener(listener);
        }
    }
}

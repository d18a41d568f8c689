/*
 * Shared-code handle for a platform effect that Xamarin.Forms resolves by the id
 * ObriMex.LabelSizeFontToFitEffect.
 */
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class LabelSizeFontToFitEffect : RoutingEffect
    {
        public LabelSizeFontToFitEffect() : base($"ObriMex.{nameof(LabelSizeFontToFitEffect)}")
        {
        }
    }
}

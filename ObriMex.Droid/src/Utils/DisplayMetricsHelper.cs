/*
 * Converts dp to whole pixels with the context's display metrics, truncating fractions.
 */
using Android.Content;
using Android.Util;

namespace ObriMex.Droid.Utils
{
    public class DisplayMetricsHelper
    {
        public static int DpToPx(Context context, float dp)
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics);
        }
    }
}

/*
 * Converts a Color to an #AARRGGBB hex string, scaling each 0–1 component by 255 and truncating;
 * for example, R=0.5 gives 127, written 7F.
 */
namespace Xamarin.Forms
{
    public static class ColorExtensions
    {
        public static string ToHex(this Color color)
        {
            var red = (int)(color.R * 255);
            var green = (int)(color.G * 255);
            var blue = (int)(color.B * 255);
            var alpha = (int)(color.A * 255);
            return $"#{alpha:X2}{red:X2}{green:X2}{blue:X2}";
        }
    }
}

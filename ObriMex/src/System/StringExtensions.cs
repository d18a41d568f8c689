/*
 * String helpers: one turns null into an empty string, and one builds a Xamarin.Forms Span whose
 * font family is looked up in the application resources for the running platform.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace System
{
    public static class StringExtensions
    {
        public static string NullAsEmpty(this string str)
        {
            return str ?? string.Empty;
        }

        public static Span ToFormattedString(this string str, string fontResource = "AppFont", string boldFontResource = "AppFontBold", double fontSize = 14, bool isBold = false, bool isMedium = false)
        {
            // Bold wins over medium. The chosen resource must be an OnPlatform<string>, and First
            // throws if no entry lists Device.RuntimePlatform.
            var fontFamily = (Application.Current.Resources[isBold ? boldFontResource : isMedium ? "AppFontSemiBold" : fontResource] as OnPlatform<string>)
                 .Platforms.First(pl => pl.Platform.Contains(Device.RuntimePlatform)).Value.ToString();

            return new Span()
            {
                Text = str,
                FontSize = fontSize,
                FontFamily = fontFamily
            };
        }
    }
}

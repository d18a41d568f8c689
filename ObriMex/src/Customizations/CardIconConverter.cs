/*
 * Maps a card brand name to its image file. Null and unknown names fall back to a generic image,
 * and binding back is not supported.
 */
using System;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class CardIconConverter : IValueConverter
    {
        /// <summary>
        /// Fallback image, used for a null value and for any name not matched below.
        /// </summary>
        private const string Unavailable = "imgGenerica.png";

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Unavailable;
            }

            // ToLower makes matching case-insensitive, so "VISA" and "Visa" both give imgVisa.png.
            // Otherwise names must match exactly, spaces included, so "mastercard" with no space
            // falls to the default.
            switch (value.ToString().ToLower())
            {
                case "anda": return "imgAnda.png";
                case "cabal": return "imgCabal.png";
                case "creditos directos": return "imgTarjetaD.png";
                case "diners": return "imgDiners.png";
                case "italcred": return "imgItalcred.png";
                case "master card": return "imgMastercard.png";
                case "oca": return "imgOca.png";
                case "passcard": return "imgPasscard.png";
                case "visa": return "imgVisa.png";
                default: return Unavailable;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Page type of the pages that a platform renderer may treat apart (ChatWebView).
    /// </summary>
    public class CustomContentPage : ContentPage
    {
    }

    /// <summary>
    /// ScrollView that never shows its scroll bars.
    /// </summary>
    public class NoScrollbarScrollView : ScrollView
    {
        public NoScrollbarScrollView()
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
        }
    }

    /// <summary>
    /// Shows the PDF file at Uri (a local path); drawn by a platform renderer.
    /// </summary>
    public class PdfView : View
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(string), typeof(PdfView), null);

        public string Uri { get => (string)GetValue(UriProperty); set => SetValue(UriProperty, value); }
    }

    /// <summary>
    /// Plays the animated GIF named by Source; drawn by a platform renderer.
    /// </summary>
    public class GifPlayer : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(GifPlayer), null);

        public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }
}

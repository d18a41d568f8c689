/*
 * Wraps a web view in a layout that shows a loading spinner until a page finishes loading, and can
 * inject JavaScript into loaded pages. The first non-blank Url creates the inner CustomWebView,
 * and later ones only change its source. The spinner and the web view share one grid cell and take
 * turns being visible. Navigating hides the page, and Navigated runs InitialJsScript, waits Delay
 * milliseconds and then shows the page again. Assigning ExecuteJsScript runs that script in the
 * current page at any time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class WebViewJS : StackLayout
    {
        #region Properties
        /// <summary>
        /// Exact URLs whose navigation should not hide the page or bring the spinner back.
        /// </summary>
        public List<string> IgnoredUrls
        {
            get => (List<string>)GetValue(IgnoredUrlsProperty);
            set => SetValue(IgnoredUrlsProperty, value);
        }

        /// <summary>
        /// Stays null until a non-blank Url arrives, and the script and navigation code work only
        /// once CreateWebView has set it.
        /// </summary>
        CustomWebView InnerWebView { get; set; }
        ActivityIndicator InnerActivityIndicator { get; set; }
        Grid InnerGrid { get; set; }

        public static readonly BindableProperty IgnoredUrlsProperty =
          BindableProperty.Create(
            "IgnoredUrls",
            typeof(List<string>),
            typeof(WebViewJS),
            new List<string>(),
            defaultBindingMode: BindingMode.TwoWay);

        public string InitialJsScript
        {
            get => (string)GetValue(InitialJsScriptProperty);
            set => SetValue(InitialJsScriptProperty, value);
        }

        public static readonly BindableProperty InitialJsScriptProperty =
          BindableProperty.Create(
            "InitialJsScript",
            typeof(string),
            typeof(WebViewJS),
            string.Empty,
            defaultBindingMode: BindingMode.TwoWay);

        public string ExecuteJsScript
        {
            get => (string)GetValue(ExecuteJsScriptProperty);
            set => SetValue(ExecuteJsScriptProperty, value);
        }

        public static readonly BindableProperty ExecuteJsScriptProperty =
          BindableProperty.Create(
            "ExecuteJsScript",
            typeof(string),
            typeof(WebViewJS),
            string.Empty,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: ExecuteJsScriptPropertyChanged);

        public string Url
        {
            get => (string)GetValue(UrlProperty);
            set => SetValue(UrlProperty, value);
        }

        public static readonly BindableProperty UrlProperty =
          BindableProperty.Create(
            "Url",
            typeof(string),
            typeof(WebViewJS),
            "about:blank",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnUrlPropertyChanged);

        /// <summary>
        /// The callback runs after the new value is stored, so CreateWebView reads the new Url as
        /// its source. The first valid URL builds and adds the web view, and later ones only
        /// redirect it. A null or blank URL shows the spinner but leaves any existing page in
        /// place.
        /// </summary>
        static void OnUrlPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var webview = (WebViewJS)bindable;

            if (!string.IsNullOrWhiteSpace(newValue?.ToString()))
            {
                if (webview.InnerWebView == null)
                {
                    webview.CreateWebView();
                    webview.InnerGrid.Children.Add(webview.InnerWebView, 0, 0);
                }
                else
                    webview.InnerWebView.Source = newValue.ToString();
            }
            else
            {
                webview.InnerActivityIndicator.IsVisible = true;
                webview.InnerActivityIndicator.IsRunning = true;
            }
        }

        /// <summary>
        /// Milliseconds to wait after InitialJsScript is queued before the page is revealed; 0
        /// reveals it at once.
        /// </summary>
        public int Delay
        {
            get => (int)GetValue(DelayProperty);
            set => SetValue(DelayProperty, value);
        }

        public static readonly BindableProperty DelayProperty =
          BindableProperty.Create(
            "Delay",
            typeof(int),
            typeof(WebViewJS),
            0,
            defaultBindingMode: BindingMode.TwoWay);
        #endregion

        #region Constructor
        public WebViewJS()
        {
            var indicator = new ActivityIndicator();

            // A single star-sized row makes the one cell fill the whole layout.
            var grid =
              new Grid
              {
                  RowDefinitions =
                    {
                new RowDefinition { Height = GridLength.Star }                     
                    },
                  VerticalOptions = LayoutOptions.FillAndExpand,
                  HorizontalOptions = LayoutOptions.FillAndExpand,
              };

            indicator.HorizontalOptions = LayoutOptions.FillAndExpand;
            indicator.VerticalOptions = LayoutOptions.CenterAndExpand;
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            indicator.Style = (Style)Application.Current.Resources["BaseIndicator"];
            
            // Cell 0,0 is also where the web view goes, so the two overlap and their IsVisible
            // flags decide which one shows.
            grid.Children.Add(indicator, 0, 0);
            InnerActivityIndicator = indicator;

            //Don't load webview if there is no Url (This only happens when XAML parser first initializes control)
            if (!string.IsNullOrWhiteSpace(Url) && Url != "about:blank")
            {
                CreateWebView();
                grid.Children.Add(InnerWebView, 0, 0);
            }
            else
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
            }
            InnerGrid = grid;
            this.Children.Add(grid);
        }
        #endregion

        #region Methods

        void CreateWebView()
        {
            // The web view starts hidden so the spinner stays in front until the first Navigated
            // event.
            var webview = new CustomWebView
            {
                ScalePageToFit = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Source = Url,
                IsVisible = false
            };
            // Reacts only while the page is showing, so the initial load and navigations during a
            // load change nothing. URLs listed in IgnoredUrls keep the current page visible.
            webview.Navigating += (object sender, WebNavigatingEventArgs e) =>
           {
               //Show indicator while new page loads
               if (webview.IsVisible && !IgnoredUrls.Contains(e.Url))
               {
                   InnerActivityIndicator.IsRunning = true;
                   InnerActivityIndicator.IsVisible = true;
                   webview.IsVisible = false;
               }
           };

            // This also runs for failed navigations; the script is skipped in that case, but the
            // page is still revealed.
            webview.Navigated += async (object sender, WebNavigatedEventArgs e) =>
            {
                if (e.Result == WebNavigationResult.Success && !string.IsNullOrWhiteSpace(InitialJsScript))
                {
                    InjectAndRunJsScript(InitialJsScript);
                    // InjectAndRunJsScript only queues the script, so this wait overlaps the
                    // script's own 200 ms pause. With Delay 500, the script runs at about 200 ms
                    // and the page appears at about 500 ms.
                    await Task.Delay(Delay);
                }

                //Hide indcator when web view has finished loading
                webview.IsVisible = true;
                InnerActivityIndicator.IsVisible = false;
            };

            InnerWebView = webview;
        }


        public static async void ConfirmNavigation(object sender, WebNavigatingEventArgs e)
        {

        }

        /// <summary>
        /// BindableProperty calls this only when the value actually changes, so assigning the same
        /// script twice runs it once. Blank values are ignored.
        /// </summary>
        static void ExecuteJsScriptPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!string.IsNullOrWhiteSpace(newValue?.ToString()))
            {
                var webview = (WebViewJS)bindable;
                webview.InjectAndRunJsScript(newValue.ToString());
            }
        }

        /// <summary>
        /// Queues the script on the main thread, where it runs after a 200 ms pause inside a
        /// function whose try/catch swallows script errors. Does nothing if the web view has not
        /// been created yet.
        /// </summary>
        void InjectAndRunJsScript(string jsScript)
        {
            Device.BeginInvokeOnMainThread
                (
                async () =>
                {
                    await Task.Delay(200);
                    var script = new System.Text.StringBuilder();
                    script.Append("function RunScript(){");
                    script.Append("try");
                    script.Append("{");
                    script.Append(jsScript);
                    script.Append("}");
                    script.Append("catch(err) {/*alert(err.message);*/}");
                    script.Append("}");
                    script.Append("RunScript();");

                    InnerWebView?.Eval(script.ToString());

                }
                );
        }

        #endregion
    }
}

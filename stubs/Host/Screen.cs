// Stands in for the Android head's screen and touch (the Forms renderers, Rg.Plugins.Popup's
// Android part, the alert dialogs and the browser of a WebView): prints what the app shows and
// turns typed lines into touches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ObriMex.Host
{
    public static class Screen
    {
        private class Target
        {
            public Action Tap;
            public Action<string> Type;
            public Action<int> Swipe;
        }

        private static readonly object subscriber = new object();
        private static readonly List<Target> targets = new List<Target>();
        private static readonly List<object> alerts = new List<object>();
        private static readonly ConditionalWeakTable<WebView, string> loaded = new ConditionalWeakTable<WebView, string>();
        private static readonly ConditionalWeakTable<Element, Dictionary<object, View>> itemViews = new ConditionalWeakTable<Element, Dictionary<object, View>>();
        private static Page mainShown, shown;
        private static VisualElement focused;
        private static int httpInFlight;

        /// <summary>Alert dialogs come as messages from Page.DisplayAlert / DisplayActionSheet; HTTP calls are counted so a screen waits for them.</summary>
        public static void Init()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, args) => { lock (alerts) alerts.Add(args); });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, args) => { lock (alerts) alerts.Add(args); });
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name != "HttpHandlerDiagnosticListener") return;
                listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                {
                    if (e.Key == "System.Net.Http.Request") Interlocked.Increment(ref httpInFlight);
                    else if (e.Key == "System.Net.Http.Response") Interlocked.Decrement(ref httpInFlight);
                }), name => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
            }));
        }

        /// <summary>
        /// Runs the UI thread until the app has been quiet for 300 ms: no UI work, no HTTP call, no queued
        /// task, no task running on the pool (a page built on a worker thread) and no short one-shot timer
        /// (a Task.Delay of the app) pending. 30 s at most.
        /// </summary>
        public static void Settle()
        {
            var clock = Stopwatch.StartNew();
            var quietSince = TimeSpan.Zero;
            while (clock.Elapsed < TimeSpan.FromSeconds(30))
            {
                if (MainThread.Pump() | ShowPages() | httpInFlight > 0 | ThreadPool.PendingWorkItemCount > 0 | PoolWorking() | DelayPending())
                    quietSince = clock.Elapsed;
                else if (clock.Elapsed - quietSince > TimeSpan.FromMilliseconds(300))
                    return;
                Thread.Sleep(10);
            }
        }

        private static readonly Type pool = typeof(ThreadPool).Assembly.GetType("System.Threading.PortableThreadPool");

        /// <summary>Whether a pool thread is running a work item (the pool's NumProcessingWork, read from its internals).</summary>
        private static bool PoolWorking()
        {
            try
            {
                const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
                var separated = pool.GetField("_separated", any).GetValue(pool.GetField("ThreadPoolInstance", any).GetValue(null));
                var counts = separated.GetType().GetField("counts", any).GetValue(separated);
                return Convert.ToInt32(counts.GetType().GetProperty("NumProcessingWork", any).GetValue(counts)) > 0;
            }
            catch (Exception) { return false; }
        }

        private static readonly Type timerQueue = typeof(Timer).Assembly.GetType("System.Threading.TimerQueue");
        private static readonly Type queueTimer = typeof(Timer).Assembly.GetType("System.Threading.TimerQueueTimer");

        /// <summary>Whether the runtime's timer queues hold a one-shot timer of 5 s or less (read from its internals).</summary>
        private static bool DelayPending()
        {
            try
            {
                object Field(Type type, object o, string name) => type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
                foreach (var queue in (Array)timerQueue.GetProperty("Instances", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null))
                    foreach (var list in new[] { "_shortTimers", "_longTimers" })
                        for (var timer = Field(timerQueue, queue, list); timer != null; timer = Field(queueTimer, timer, "_next"))
                            if ((uint)Field(queueTimer, timer, "_period") == uint.MaxValue && (uint)Field(queueTimer, timer, "_dueTime") <= 5000 && !(bool)Field(queueTimer, timer, "_canceled"))
                                return true;
            }
            catch (Exception) { }
            return false;
        }

        private static Page TopPage(Page page)
        {
            if (page.Navigation.ModalStack.Count > 0) return TopPage(page.Navigation.ModalStack.Last());
            return page is IPageContainer<Page> container && container.CurrentPage != null ? TopPage(container.CurrentPage) : page;
        }

        /// <summary>What the renderers do when a page comes on screen or leaves it, and a browser's loading of a web view's address.</summary>
        private static bool ShowPages()
        {
            var main = Application.Current?.MainPage;
            if (main == null) return false;
            var changed = false;
            if (main != mainShown)
            {
                mainShown?.SendDisappearing();
                main.IsPlatformEnabled = true;
                mainShown = main;
                main.SendAppearing();
                changed = true;
            }
            var top = TopPage(main);
            if (top != shown)
            {
                if (shown != null && shown != top) shown.SendDisappearing();
                top.IsPlatformEnabled = true;
                shown = top;
                top.SendAppearing();
                changed = true;
            }
            foreach (var page in PopupNavigation.Instance.PopupStack.Cast<Page>().Append(top).ToList())
            {
                page.IsPlatformEnabled = true;
                foreach (var web in ((IElementController)page).Descendants().OfType<WebView>().ToList())
                {
                    var url = (web.Source as UrlWebViewSource)?.Url;
                    if (!string.IsNullOrWhiteSpace(url) && (!loaded.TryGetValue(web, out var was) || was != url))
                    {
                        Navigate(web, url);
                        changed = true;
                    }
                }
            }
            return changed;
        }

        /// <summary>A browser going to an address: Navigating (which the app may cancel), then Navigated.</summary>
        private static void Navigate(WebView web, string url)
        {
            if (!loaded.TryGetValue(web, out _))
                web.EvalRequested += (s, e) => Console.WriteLine("JS " + e.Script);
            loaded.AddOrUpdate(web, url);
            var source = new UrlWebViewSource { Url = url };
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            web.SendNavigating(navigating);
            if (navigating.Cancel)
            {
                Console.WriteLine("WEB " + url + " (cancelled by the app)");
                return;
            }
            Console.WriteLine("WEB " + url);
            if ((web.Source as UrlWebViewSource)?.Url != url)
                ((IElementController)web).SetValueFromRenderer(WebView.SourceProperty, source);
            // A real web view fetches the page and reports Failure or Timeout when loading fails.
            // Here nothing is fetched or drawn, and Navigated always reports Success, even for an
            // address that would not load.
            web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, WebNavigationResult.Success));
        }

        private static readonly System.Net.Http.HttpClient browser = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        /// <summary>
        /// `web URL` on a page that holds a form sending to URL (its address without the query): the form is
        /// submitted as a browser does, its fields posted with the URL's query as what the user typed on the
        /// page; the browser follows the server's redirects and the web view ends where they lead.
        /// </summary>
        private static bool Submit(WebView web, string url)
        {
            var html = (web.Source as HtmlWebViewSource)?.Html;
            // Only the first form tag in the HTML is looked at. A browser submits whichever form
            // the user acts on.
            var action = html == null ? null : System.Text.RegularExpressions.Regex.Match(html, @"<form[^>]*action=['""]([^'""]*)['""]");
            if (action == null || !action.Success || action.Groups[1].Value != url.Split('?')[0]) return false;
            // A browser posts every named input of the form whatever the order of its attributes,
            // and sends an input with no value attribute as an empty field. This pattern keeps
            // only inputs whose name attribute comes before a value attribute, so other inputs are
            // left out of the post. The query pairs are appended after them; a name found in both
            // is sent twice.
            var fields = System.Text.RegularExpressions.Regex.Matches(html, @"<input[^>]*name=['""]([^'""]*)['""][^>]*value=['""]([^'""]*)['""]")
                .Cast<System.Text.RegularExpressions.Match>().Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value))
                .Concat(new Uri(url).Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                    .Select(kv => new KeyValuePair<string, string>(Uri.UnescapeDataString(kv[0]), kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "")));
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = action.Groups[1].Value }, action.Groups[1].Value);
            web.SendNavigating(navigating);
            if (navigating.Cancel) { Console.WriteLine("WEB POST " + action.Groups[1].Value + " (cancelled by the app)"); return true; }
            string landed;
            var result = WebNavigationResult.Success;
            // A browser would show the server's answer page. Here the response body is dropped and
            // only the address of the last request after redirects is kept. A post that throws
            // leaves the web view on the form's action address, reported as Failure.
            try { landed = browser.PostAsync(action.Groups[1].Value, new System.Net.Http.FormUrlEncodedContent(fields)).GetAwaiter().GetResult().RequestMessage.RequestUri.ToString(); }
            catch (Exception e) { landed = action.Groups[1].Value; result = WebNavigationResult.Failure; Console.WriteLine("! " + e.GetBaseException().Message); }
            Console.WriteLine("WEB POST " + action.Groups[1].Value + " -> " + landed);
            var source = new UrlWebViewSource { Url = landed };
            loaded.AddOrUpdate(web, landed);
            ((IElementController)web).SetValueFromRenderer(WebView.SourceProperty, source);
            web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, landed, result));
            return true;
        }

        public static void Print()
        {
            targets.Clear();
            Console.WriteLine("----");
            var main = Application.Current?.MainPage;
            if (main == null)
                Console.WriteLine("(no page)");
            else
            {
                var top = TopPage(main);
                var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
                object alert;
                lock (alerts) alert = alerts.FirstOrDefault();
                var stack = main is NavigationPage nav ? string.Join(" > ", nav.Navigation.NavigationStack.Select(p => p.GetType().Name)) : main.GetType().Name;
                Console.WriteLine("page " + top.GetType().Name + (string.IsNullOrEmpty(top.Title) ? "" : " \"" + top.Title + "\"") + "   (" + stack + ")");
                var live = popup == null && alert == null;
                if (main is NavigationPage && NavigationPage.GetHasNavigationBar(top))
                    foreach (var item in top.ToolbarItems)
                        Line(1, Number(live, new Target { Tap = () => ((IMenuItemController)item).Activate() }) + "toolbar " + (item.Text ?? Name(item.IconImageSource)));
                Walk(top, 1, live);
                if (popup != null)
                {
                    Console.WriteLine("popup " + popup.GetType().Name);
                    Walk(popup, 1, alert == null);
                }
                if (alert is AlertArguments a)
                    Console.WriteLine("alert " + Quote(a.Title) + ": " + a.Message + "   (" + string.Join(", ", new[] { a.Accept == null ? null : "alert yes = " + Quote(a.Accept), a.Cancel == null ? null : "alert no = " + Quote(a.Cancel) }.Where(c => c != null)) + ")");
                else if (alert is ActionSheetArguments sheet)
                    Console.WriteLine("choices \"" + sheet.Title + "\": " + string.Join(", ", SheetChoices(sheet).Select((c, i) => "alert " + (i + 1) + " = \"" + c + "\"")));
            }
            Console.WriteLine("----");
            Console.Out.Flush();
        }

        private static void Line(int depth, string text) => Console.WriteLine(new string(' ', depth * 2) + text);

        private static string Number(bool live, Target target)
        {
            if (!live) return "";
            targets.Add(target);
            return "[" + targets.Count + "] ";
        }

        private static string Name(ImageSource source) =>
            source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : source?.GetType().Name;

        private static PropertyInfo PropertyOf(object o, string name) =>
            o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);

        private static object Property(object o, string name) => PropertyOf(o, name)?.GetValue(o);

        private static string Quote(object text) => "\"" + text?.ToString().Replace("\r", "").Replace("\n", "\\n") + "\"";

        /// <summary>Prints a visible element and what is inside it; touchable ones get a number when live.</summary>
        private static void Walk(Element element, int depth, bool live)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            var view = element as View;
            var tap = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            var tapNumber = tap == null ? "" : Number(live, new Target { Tap = () => { if (view.IsEnabled) tap.SendTapped(view); else Console.WriteLine("(disabled)"); } });
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (!string.IsNullOrWhiteSpace(text) || tap != null) Line(depth, tapNumber + Quote(text));
                    return;
                case Button button:
                    Line(depth, Number(live, new Target { Tap = () => Press(button) }) + "button " + Quote(button.Text ?? Name(button.ImageSource)) + (button.IsEnabled ? "" : " (disabled)"));
                    return;
                case InputView input:
                    Line(depth, Number(live, new Target { Type = t => Type(input, t) }) + input.GetType().Name + " " + Quote(Property(input, "Placeholder")) + ": " + Quote(Property(input, "Text"))
                        + (input is Entry entry && entry.IsPassword ? " (password)" : "") + (input.IsReadOnly ? " (read-only)" : ""));
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning) Line(depth, "(busy)");
                    return;
                case WebView web:
                    Line(depth, "web " + ((web.Source as UrlWebViewSource)?.Url ?? (web.Source is HtmlWebViewSource ? "(html)" : "")));
                    return;
                case ObriMex.Customizations.PdfView pdf:
                    Line(depth, "pdf " + pdf.Uri);
                    return;
                case Microcharts.Forms.ChartView chart:
                    Line(depth, "chart " + string.Join(" ", chart.Chart?.Entries?.Select(e => e.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)) ?? new string[0]));
                    return;
                case Image image:
                    if (image.Source != null) Line(depth, tapNumber + "image " + Name(image.Source));
                    return;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (var i = 0; i < cells.Count; i++)
                    {
                        var cell = cells[i];
                        var index = i;
                        Line(depth, Number(live, new Target { Tap = () => list.NotifyRowTapped(index, cell) }) + "item:");
                        if (cell is ViewCell viewCell) Walk(viewCell.View, depth + 1, live);
                        else if (cell is TextCell textCell) Line(depth + 1, Quote(textCell.Text) + (string.IsNullOrEmpty(textCell.Detail) ? "" : " " + Quote(textCell.Detail)));
                    }
                    return;
            }

            // The app's own controls, told by what they carry: an image source, a text with a placeholder,
            // items from a template. Their touches are buttons and tap gestures, like the rest.
            var textProperty = view == null || view is Layout ? null : PropertyOf(view, "Text");
            if (view != null && Property(view, "Source") is ImageSource source)
            {
                Line(depth, tapNumber + "image " + Name(source));
                return;
            }
            if (textProperty?.PropertyType == typeof(string) && textProperty.CanWrite && PropertyOf(view, "Placeholder") != null)
            {
                Line(depth, Number(live, new Target { Type = t => textProperty.SetValue(view, t) }) + view.GetType().Name + " " + Quote(Property(view, "Placeholder")) + ": " + Quote(textProperty.GetValue(view)));
                return;
            }
            if (tap != null)
                Line(depth++, tapNumber + "tap " + element.GetType().Name + (view.IsEnabled ? ":" : " (disabled):"));
            if (!(element is Layout) && Property(element, "ItemsSource") is IEnumerable items && Property(element, "ItemTemplate") is DataTemplate template)
            {
                var all = items.Cast<object>().ToList();
                var count = all.Count;
                if (Property(element, "Position") is int position)
                {
                    Line(depth, Number(live, new Target { Swipe = step => PropertyOf(element, "Position").SetValue(element, Math.Max(0, Math.Min(count - 1, position + step))) })
                        + "carousel " + (position + 1) + "/" + count + ":");
                    all = all.Skip(position).Take(1).ToList();
                }
                foreach (var item in all)
                {
                    try { Walk(ItemView(element, item, template), depth + 1, live); }
                    catch (Exception e) { Line(depth + 1, "! item not shown: " + e.GetBaseException().Message); }
                }
                return;
            }
            foreach (var child in element.LogicalChildren.ToList()) Walk(child, depth, live);
        }

        /// <summary>An item's view, made from the template once and kept, as a renderer keeps its cells.</summary>
        private static View ItemView(Element owner, object item, DataTemplate template)
        {
            var views = itemViews.GetOrCreateValue(owner);
            if (!views.TryGetValue(item, out var view))
            {
                var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, owner) : template;
                var content = chosen.CreateContent();
                view = content as View ?? (content as ViewCell)?.View;
                view.BindingContext = item;
                view.Parent = owner;
                views[item] = view;
            }
            return view;
        }

        /// <summary>A finger on a button: pressed, released, clicked.</summary>
        private static void Press(Button button)
        {
            if (!button.IsEnabled) { Console.WriteLine("(disabled)"); return; }
            button.SendPressed();
            button.SendReleased();
            button.SendClicked();
        }

        /// <summary>The keyboard: the field takes the focus, is emptied and gets the text one key at a time.</summary>
        private static void Type(InputView input, string text)
        {
            if (!input.IsEnabled || input.IsReadOnly) { Console.WriteLine("(disabled)"); return; }
            if (focused != null && focused != input) ((IElementController)focused).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            focused = input;
            ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            ((IElementController)input).SetValueFromRenderer(InputView.TextProperty, "");
            foreach (var key in text)
                ((IElementController)input).SetValueFromRenderer(InputView.TextProperty, (input.Text ?? "") + key);
        }

        private static List<string> SheetChoices(ActionSheetArguments sheet) =>
            new[] { sheet.Destruction }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).Append(sheet.Cancel).Where(c => c != null).ToList();

        /// <summary>tap N, type N text, swipe N [back], back, done, web URL, alert yes|no|N.</summary>
        public static void Command(string verb, string rest)
        {
            object alert;
            lock (alerts) alert = alerts.FirstOrDefault();
            var words = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            Target target = words.Length > 0 && int.TryParse(words[0], out var n) && n >= 1 && n <= targets.Count ? targets[n - 1] : null;
            switch (verb)
            {
                case "alert":
                    if (alert == null) { Console.WriteLine("(no alert is open)"); return; }
                    if (alert is AlertArguments a) Answer(alert, () => a.SetResult(a.Accept != null && (rest == "yes" || rest == "1" || string.Equals(rest, a.Accept, StringComparison.OrdinalIgnoreCase))));
                    else if (alert is ActionSheetArguments sheet)
                    {
                        var choices = SheetChoices(sheet);
                        if (int.TryParse(rest, out var choice) && choice >= 1 && choice <= choices.Count) Answer(alert, () => sheet.SetResult(choices[choice - 1]));
                        else Console.WriteLine("(choose alert 1.." + choices.Count + ")");
                    }
                    return;
                case "back":
                    Back(alert);
                    return;
                case "done":
                    // The keyboard's Done key, as Android's EntryRenderer takes it: the field loses the focus, then Completed.
                    if (focused == null) { Console.WriteLine("(no field has the focus)"); return; }
                    ((IElementController)focused).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    (focused as IEntryController)?.SendCompleted();
                    focused = null;
                    return;
                case "web":
                    var shown = PopupNavigation.Instance.PopupStack.Cast<Page>().LastOrDefault() ?? (Application.Current?.MainPage == null ? null : TopPage(Application.Current.MainPage));
                    var web = shown == null ? null : ((IElementController)shown).Descendants().OfType<WebView>().FirstOrDefault(w => w.IsVisible);
                    if (web == null) Console.WriteLine("(no web view is shown)");
                    else if (!Submit(web, rest)) Navigate(web, rest);
                    return;
            }
            if (alert != null) { Console.WriteLine("(an alert is open: alert yes|no|N, or back)"); return; }
            if (verb == "tap" && target?.Tap != null) target.Tap();
            else if (verb == "type" && target?.Type != null) target.Type(words.Length > 1 ? words[1] : "");
            else if (verb == "swipe" && target?.Swipe != null) target.Swipe(words.Length > 1 && words[1] == "back" ? -1 : 1);
            else if (verb == "tap" || verb == "type" || verb == "swipe") Console.WriteLine("(nothing to " + verb + " at " + rest + ")");
            else Console.WriteLine("(commands: tap N, type N text, swipe N [back], back, done, web URL, alert yes|no|N, push JSON, link URL, resume, quit)");
        }

        private static void Answer(object alert, Action result)
        {
            lock (alerts) alerts.Remove(alert);
            result();
        }

        /// <summary>The Android back button: closes an alert, else the top popup (Popup.SendBackPressed), else the page's (Forms' OnBackPressed); at the root the app goes away.</summary>
        private static void Back(object alert)
        {
            if (alert is AlertArguments a) { Answer(alert, () => a.SetResult(false)); return; }
            if (alert is ActionSheetArguments sheet) { Answer(alert, () => sheet.SetResult(sheet.Cancel)); return; }
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                if (!popup.SendBackButtonPressed()) Device.BeginInvokeOnMainThread(async () => await PopupNavigation.Instance.PopAsync());
                return;
            }
            var main = Application.Current?.MainPage;
            if (main != null && main.SendBackButtonPressed()) return;
            Console.WriteLine("(back at the first page: the app closes)");
            // On Android the back key at the root finishes the activity, but the process may stay
            // and the app can come back through OnResume. Here OnSleep is raised and the whole
            // process ends at once.
            Application.Current?.SendSleep();
            Program.Exit(0);
        }

        private class Observer<T> : IObserver<T>
        {
            private readonly Action<T> next;
            public Observer(Action<T> next) { this.next = next; }
            public void OnNext(T value) => next(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}

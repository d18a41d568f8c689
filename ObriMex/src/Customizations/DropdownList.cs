/*
 * Builds a combo-style input: an Entry stacked above a ScrollView that wraps a Repeater of text
 * rows. Focusing the entry animates the list open to at most three rows. Losing focus or any text
 * change animates it shut, and tapping a row copies that row's text into the entry, which in turn
 * closes the list. The constructor builds the container first, then the entry and repeater, then
 * the scroll view, and finally places entry and scroll view in the container. ItemsSource feeds
 * the repeater and sets its height. EntryType swaps in a new entry instance and wires its events
 * again. The isListCollapsed flag is shared by Expand and Collapse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class DropdownList : ContentView
    {
        Repeater repeater;
        ScrollView scrollView;
        Label label;
        StackLayout container;
        Entry entry;
        /// <summary>
        /// Counts rows built by the item template since CreateListView last reset it. The template
        /// uses this count to spot the last row.
        /// </summary>
        int repeaterItemIndex;

        /// <summary>
        /// The change callback writes straight into the repeater. That works because the
        /// constructor creates the repeater before any binding can apply.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource",
                typeof(IEnumerable<object>),
                typeof(DropdownList),
                propertyChanged: OnItemsSourcePropertyChanged,
                defaultBindingMode: BindingMode.TwoWay);

        public IEnumerable<object> ItemsSource
        {
            get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// A new value is created with Activator and cast to Entry, so it must be Entry or a
        /// subclass with a parameterless constructor, or the callback throws.
        /// </summary>
        public static readonly BindableProperty EntryTypeProperty =
            BindableProperty.Create("EntryType",
                typeof(Type),
                typeof(DropdownList),
                typeof(Entry),
                propertyChanged: OnEntryTypePropertyChanged,
                defaultBindingMode: BindingMode.TwoWay);

        public Type EntryType
        {
            get => (Type)GetValue(EntryTypeProperty);
            set => SetValue(EntryTypeProperty, value);
        }

        /// <summary>
        /// Applied only to the entry that exists when the style changes.
        /// </summary>
        public static readonly BindableProperty EntryStyleProperty =
            BindableProperty.Create("EntryStyle",
                typeof(Style),
                typeof(DropdownList),
                propertyChanged: OnEntryStylePropertyChanged,
                defaultBindingMode: BindingMode.TwoWay);

        public Style EntryStyle
        {
            get => (Style)GetValue(EntryStyleProperty);
            set => SetValue(EntryStyleProperty, value);
        }

        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create("Image", typeof(string), typeof(DropdownList), string.Empty);

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        /// <summary>
        /// This is the open height of the list, capped at three rows of 64. For example, 0 items
        /// give 0, 2 items give 128, and 5 items give 192.
        /// </summary>
        public int EndingHeight
        {
            get
            {
                if (ItemsSource != null && ItemsSource.Count() > 0)
                {
                    var itensCount = ItemsSource.Count();

                    if (itensCount <= 2)
                    {
                        return itensCount * rowHeight;
                    }
                    
                    return 3 * rowHeight;
                }

                return 0;
            }
        }

        /// <summary>
        /// This is the full height of every row, for example 5 items give 320. The repeater gets
        /// this height, so the capped scroll view scrolls past the third row.
        /// </summary>
        public int ListEndingHeight
        {
            get
            {
                if (ItemsSource != null && ItemsSource.Count() > 0)
                {
                    var itensCount = ItemsSource.Count();
                    return itensCount * rowHeight;
                }

                return 0;
            }
        }

        /// <summary>
        /// Starts true to match the scroll view's starting height of 0.
        /// </summary>
        bool isListCollapsed = true;
        /// <summary>
        /// Both colors are read from the application resources when the instance is created, so
        /// Application.Current and both keys must exist by then.
        /// </summary>
        Color backgroundColor = (Color)Application.Current.Resources["CybenoBlue"];
        Color darkBackgroundColor = (Color)Application.Current.Resources["CybenoDarkBlue"];
        int rowHeight = 64;
        /// <summary>
        /// These are the animation frame interval and total duration in milliseconds, passed to
        /// Animate.
        /// </summary>
        uint rate = 16;
        uint length = 500;

        public DropdownList()
        {
            CreateStructure();
        }

        /// <summary>
        /// The container must exist before AddControls, because AddEntryAndScrollView does nothing
        /// while container is null.
        /// </summary>
        void CreateStructure()
        {
            AddStackContainer();
            AddControls();
        }

        /// <summary>
        /// The entry and repeater must exist before CreateScrollView, which places the repeater
        /// inside the scroll view.
        /// </summary>
        void AddControls()
        {
            CreateEntry();
            CreateListView();
            CreateScrollView();
            AddEntryAndScrollView();
            Content = container;
        }

        void CreateScrollView()
        {
            scrollView = new ScrollView
            {
                HeightRequest = 0,
            };

            var scrollContentBox = new ContentBox();
            scrollContentBox.ShadowColor = Color.Transparent;
            scrollContentBox.CornerRadius = 5;
            scrollContentBox.BackgroundColor = Color.Red;
            scrollContentBox.IsHeaderVisible = false;
            scrollContentBox.Children.Add(repeater);
            // This assignment replaces the red set above, so the box shows the resource blue.
            scrollContentBox.BackgroundColor = backgroundColor;

            scrollView.Content = scrollContentBox;
        }

        void AddStackContainer()
        {
            container = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };
        }

        void RemoveEntryAndScrollView()
        {
            if (container != null)
            {
                container.Children.Remove(entry);
                container.Children.Remove(scrollView);
            }
        }

        void AddEntryAndScrollView()
        {
            if (container != null)
            {
                // Clearing first keeps the entry above the list, even after
                // RemoveEntryAndScrollView.
                container.Children.Clear();
                container.Children.Add(entry);
                container.Children.Add(scrollView);
            }
        }

        void ExpandCollapseList()
        {
            if (isListCollapsed)
                Expand();
            else
                Collapse();
        }

        /// <summary>
        /// Animates from EndingHeight to 0 over 500 ms. It starts from the height computed from the
        /// current items, not from the scroll view's present height. The flag flips on the first
        /// frame, so later calls during the animation are ignored.
        /// </summary>
        void Collapse()
        {
            if (!isListCollapsed)
            {
                void action(double input)
                {
                    scrollView.HeightRequest = input;
                    isListCollapsed = true;
                }

                Easing easing = Easing.CubicOut;

                scrollView.Animate("collapse", action, EndingHeight, 0, rate, length, easing);
            }
        }

        void Expand()
        {
            if (isListCollapsed)
            {
                void action(double input)
                {
                    scrollView.HeightRequest = input;
                    isListCollapsed = false;
                }

                Easing easing = Easing.CubicOut;

                // Mirrors Collapse, going from 0 up to the capped height. Its own animation name
                // lets it run separately from "collapse".
                scrollView.Animate("expand", action, 0, EndingHeight, rate, length, easing);
            }
        }

        public void CreateEntry()
        {
            entry = new Entry();
            SetEntryProperties();
        }

        void SetEntryProperties()
        {
            entry.HorizontalOptions = LayoutOptions.FillAndExpand;
            entry.HeightRequest = 48;
            // Text is left unset: a value set here would win over the EntryStyle's setters, so its
            // Text and IsValid bindings would never apply.

            entry.Focused += (sender, e) =>
            {
                // Focus toggles the list, so focusing while it is open closes it. All three
                // handlers ignore an empty or null ItemsSource.
                if (repeater != null && ItemsSource != null && ItemsSource.Count() > 0)
                {
                    ExpandCollapseList();
                }
            };

            entry.Unfocused += (sender, e) =>
            {
                if (repeater != null && ItemsSource != null && ItemsSource.Count() > 0)
                {
                    Collapse();
                }
            };

            entry.TextChanged += (sender, e) =>
            {
                // Any text change closes the list, including a change made by tapping a row.
                if (repeater != null && ItemsSource != null && ItemsSource.Count() > 0)
                {
                    Collapse();
                }
            };
        }

        public void CreateListView()
        {
            repeater = new Repeater();
            ConfigRepeater();

            repeaterItemIndex = 0;

            DataTemplate dataTemplate = new DataTemplate(() =>
            {
                // The template runs once per created row. With 3 items, rows 1 and 2 get a divider
                // and row 3, where the count equals the item total, gets none.
                repeaterItemIndex += 1;

                Label label = new Label();
                label.TextColor = Color.White;
                label.HorizontalTextAlignment = TextAlignment.Start;
                label.VerticalTextAlignment = TextAlignment.Center;
                label.FontSize = 16;
                label.HeightRequest = rowHeight;

                label.HorizontalOptions = LayoutOptions.FillAndExpand;
                label.VerticalOptions = LayoutOptions.FillAndExpand;

                // The "." path binds the item itself, so the row shows the item's string form.
                label.SetBinding(Label.TextProperty, ".");

                label.Margin = new Thickness(16, 0, 0, 0);

                var stack = new StackLayout() { Spacing = 0 };
                stack.Children.Add(label);
                stack.HeightRequest = rowHeight;
                stack.BackgroundColor = Color.Transparent;

                var tapGestureRecognizer = new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        if (entry != null)
                        {
                            // Setting Text raises TextChanged, which collapses the list.
                            entry.Text = label.Text;
                        }
                    }),
                };

                if (!stack.GestureRecognizers.Contains(tapGestureRecognizer))
                {
                    stack.GestureRecognizers.Add(tapGestureRecognizer);
                }

                if (ItemsSource != null && ItemsSource.Count() != repeaterItemIndex)
                {
                    BoxView divider = new BoxView();
                    divider.HeightRequest = 1;
                    divider.BackgroundColor = darkBackgroundColor.MultiplyAlpha(0.5);
                    divider.VerticalOptions = LayoutOptions.End;
                    divider.HorizontalOptions = LayoutOptions.FillAndExpand;
                    divider.Margin = new Thickness(16, 0);

                    stack.Children.Add(divider);
                }

                return stack;
            });

            repeater.ItemTemplate = dataTemplate;
        }

        void ConfigRepeater()
        {
            if (repeater != null)
            {
                // Gives the repeater the full height of all rows; the scroll view clips it to at
                // most three.
                repeater.HeightRequest = ListEndingHeight;
            }
        }

        private static void OnItemsSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var target = (DropdownList)bindable;
            // A null source leaves the repeater empty and sets its height to 0 through
            // ConfigRepeater.
            var value = (IEnumerable)newValue;
            target.repeater.ItemsSource = value;
            target.ConfigRepeater();
        }

        private static void OnEntryTypePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var target = (DropdownList)bindable;

            // The old entry leaves the container before the replacement is built. The new entry
            // starts with its own defaults, and only the handlers from SetEntryProperties are
            // attached to it.
            target.RemoveEntryAndScrollView();

            var value = (Type)newValue;
            object entry = Activator.CreateInstance(value);
            target.entry = (Entry)entry;
            target.SetEntryProperties();
            target.AddEntryAndScrollView();
        }

        private static void OnEntryStylePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var target = (DropdownList)bindable;

            if (target.entry != null)
            {
                target.entry.Style = (Style)newValue;
            }
        }

        /// <summary>
        /// The getter returns the entry text, which is a string and so an IEnumerable of char, or
        /// an empty string when there is no entry. The setter looks for an item in the repeater
        /// source equal to the value and writes that item's ToString into the entry. If there is no
        /// match or the source is null, the text is left unchanged.
        /// </summary>
        public IEnumerable SelectedItem
        {
            get => entry != null ? entry.Text : string.Empty;
            set
            {
                if (entry != null)
                {
                    var item = ((IEnumerable<object>)repeater.ItemsSource)?.FirstOrDefault(i => Equals(i, value));

                    if (item != null)
                    {
                        entry.Text = item.ToString();
                    }
                }
            }
        }
    }
}

/*
 * A step indicator that shows one animation per step above a row of captions, and highlights the
 * caption of the current step. Setting Steps resets Current to 0, or -1 when there are no steps,
 * and refreshes the animation. Changing Current swaps the animation source, plays it only when
 * moving forward, and restyles the captions. Setting Labels rebuilds the caption grid with one
 * equal-width column per caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;

namespace ObriMex.Customizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Stepper : ContentView
    {
        /// <summary>
        /// Resource keys looked up in the constructor to find the two caption styles.
        /// </summary>
        private const string RegularLabelStyle = "Regular";
        private const string CurrentLabelStyle = "Current";

        /// <summary>
        /// Null when the key is absent or its resource is not a Style; captions are then neither
        /// created nor restyled.
        /// </summary>
        private readonly Style regularStyle;
        private readonly Style currentStyle;

        public IEnumerable<string> Steps
        {
            get => (IEnumerable<string>)GetValue(StepsProperty);
            set => SetValue(StepsProperty, value);
        }

        /// <summary>
        /// Index into Steps, or -1 when Steps is null or empty. The binding is TwoWay, so the reset
        /// made when Steps changes also reaches the bound source.
        /// </summary>
        public int Current
        {
            get => (int)GetValue(CurrentProperty);
            set => SetValue(CurrentProperty, value);
        }

        public IEnumerable<string> Labels
        {
            get => (IEnumerable<string>)GetValue(LabelsProperty);
            set => SetValue(LabelsProperty, value);
        }

        public ICommand PlaybackStartedCommand
        {
            get => (ICommand)GetValue(PlaybackStartedCommandProperty);
            set => SetValue(PlaybackStartedCommandProperty, value);
        }

        public ICommand PlaybackFinishedCommand
        {
            get => (ICommand)GetValue(PlaybackFinishedCommandProperty);
            set => SetValue(PlaybackFinishedCommandProperty, value);
        }

        public Thickness AnimationMargin
        {
            // Screens wider than 325 get no margin; narrower ones get 20 on the left and right and
            // 0 on the top and bottom.
            get => App.ScreenWidth > 325 ? new Thickness() : new Thickness(20, 0);
        }

        public Stepper()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which loads the resources declared in the XAML.
            Resources.TryGetValue(RegularLabelStyle, out object regularStyle);
            Resources.TryGetValue(CurrentLabelStyle, out object currentStyle);
            this.regularStyle = regularStyle as Style;
            this.currentStyle = currentStyle as Style;
        }

        public static readonly BindableProperty StepsProperty =
            BindableProperty.Create("Steps", typeof(IEnumerable<string>), typeof(Stepper), default(IEnumerable<string>), BindingMode.OneWay, null, OnStepsChanged);

        public static readonly BindableProperty CurrentProperty =
            BindableProperty.Create("Current", typeof(int), typeof(Stepper), 0, BindingMode.TwoWay, null, OnCurrentChanged);

        public static readonly BindableProperty LabelsProperty =
            BindableProperty.Create("Labels", typeof(IEnumerable<string>), typeof(Stepper), default(IEnumerable<string>), BindingMode.OneWay, null, OnLabelsChanged);

        public static readonly BindableProperty PlaybackStartedCommandProperty =
            BindableProperty.Create("PlaybackStartedCommand", typeof(ICommand), typeof(Stepper), null, BindingMode.OneWay);

        public static readonly BindableProperty PlaybackFinishedCommandProperty =
            BindableProperty.Create("PlaybackFinishedCommand", typeof(ICommand), typeof(Stepper), null, BindingMode.OneWay);

        private static void OnStepsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var stepper = bindable as Stepper;
            var steps = newValue as IEnumerable<string>;
            // For example, three steps give 0, and a null or empty list gives -1.
            stepper.Current = steps?.Count() > 0 ? 0 : -1;

            // Called directly because if Current was already 0, setting it again raises no change,
            // and the new first step would never be shown. Passing -1 as the previous index makes
            // 0 count as forward, so it plays.
            OnCurrentChanged(bindable, -1, stepper.Current);
        }

        private static void OnCurrentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Does nothing while Steps is null or empty.
            if (bindable is Stepper stepper && stepper.Steps?.Count() > 0)
            {
                var previous = (int)oldValue;
                var current = (int)newValue;

                // Only the upper bound is checked; -1 gets past it and clears the animation.
                if (current >= stepper.Steps?.Count())
                    throw new IndexOutOfRangeException("Index out of range");

                stepper.Animation.Animation = current >= 0 ? stepper.Steps.ElementAt(current) : null;
                // Moving back, for example from 2 to 1, shows the new step without playing it.
                if (previous < current)
                    stepper.Animation.Play();

                if (stepper.regularStyle != null && stepper.currentStyle != null)
                    stepper.LabelsGrid.Children.ForEach((label, index) =>
                    {
                        label.Style = (index == stepper.Current) ? stepper.currentStyle : stepper.regularStyle;
                    });
            }
        }

        private static void OnLabelsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is IEnumerable<string> labels)
            {
                var stepper = bindable as Stepper;
                stepper.LabelsGrid.Children.Clear();
                // A new collection drops the columns left by earlier labels.
                stepper.LabelsGrid.ColumnDefinitions = new ColumnDefinitionCollection();
                labels.ForEach(label => stepper.LabelsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star }));
                labels.ForEach((label, index) =>
                {
                    if (stepper.regularStyle != null && stepper.currentStyle != null)
                    {
                        // The caption at index Current gets the highlight, for example the second
                        // caption when Current is 1.
                        var captionLabel = new Label { Text = label, Style = (index == stepper.Current) ? stepper.currentStyle : stepper.regularStyle };
                        stepper.LabelsGrid.Children.Add(captionLabel, index, 0);
                    }
                });
            }
        }
    }
}

/*
 * Draws a one-value progress ring with Microcharts: Value is the filled share of 100, shown in
 * CompletedColor, and the rest up to 100 is shown in TrailColor. A change to Value or
 * CompletedColor reaches Draw through both the bindable-property callback and the
 * OnPropertyChanged override. Draw then builds a new chart and replaces the old one. HoleRadius
 * and TrailColor have no callback of their own, so a new value for either shows only at the next
 * redraw. Nothing in this class calls Draw before one of the two watched properties changes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microcharts;
using Microcharts.Forms;
using SkiaSharp;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class DonutChart : ChartView
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create("Value", typeof(float), typeof(DonutChart), (float)0, BindingMode.OneWay, null, BindablePropertyChanged);
        
        public float Value
        {
            get => (float)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
        
        /// <summary>
        /// Read only inside Draw, so a new radius appears once Value or CompletedColor changes.
        /// </summary>
        public static readonly BindableProperty HoleRadiusProperty =
            BindableProperty.Create("HoleRadius", typeof(float), typeof(DonutChart), (float)0, BindingMode.OneWay);
        
        public float HoleRadius
        {
            get => (float)GetValue(HoleRadiusProperty);
            set => SetValue(HoleRadiusProperty, value);
        }

        public static readonly BindableProperty CompletedColorProperty =
            BindableProperty.Create(nameof(CompletedColor), typeof(Color), typeof(DonutChart), default(Color), BindingMode.OneWay, null, BindablePropertyChanged);

        public Color CompletedColor
        {
            get => (Color) GetValue(CompletedColorProperty);
            set => SetValue(CompletedColorProperty, value);
        }

        /// <summary>
        /// Also has no change callback; the trail segment takes this color at the next Draw.
        /// </summary>
        public static readonly BindableProperty TrailColorProperty =
            BindableProperty.Create(nameof(TrailColor), typeof(Color), typeof(DonutChart), default(Color));

        public Color TrailColor
        {
            get => (Color) GetValue(TrailColorProperty);
            set => SetValue(TrailColorProperty, value);
        }

        /// <summary>
        /// Registered as the change callback for Value and CompletedColor only.
        /// </summary>
        private static void BindablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((DonutChart) bindable).Draw();  
        }
        
        /// <summary>
        /// Catches the same two property names as the static callback, so a change to either one
        /// reaches Draw by both routes.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ValueProperty.PropertyName || propertyName == CompletedColorProperty.PropertyName)
            {
                Draw();
            }
        }

        private void Draw()
        {
            var entries = new List<Microcharts.Entry>();
            var totalEntry = Value;
            // The trail fills the ring up to 100 and is clamped at 0. Value 30 gives segments 30
            // and 70. Value 120 gives a trail of 0.
            var trailEntry = totalEntry  > 100 ? 0 : 100 - totalEntry;

            entries.Add(new Microcharts.Entry(totalEntry)
            {
                Color = SKColor.Parse(CompletedColor.ToHex())
            });

            // A zero trail is left out, so a Value of 100 or more draws one completed segment that
            // covers the whole ring.
            if (trailEntry > 0)
            {
                entries.Add(new Microcharts.Entry(trailEntry)
                {
                    Color = SKColor.Parse(TrailColor.ToHex())
                });
            }

            // Builds a new chart on every call. The transparent background lets the host view show
            // through, and HoleRadius is read at this moment.
            Chart = new Microcharts.DonutChart()
            {
                HoleRadius = HoleRadius,
                Entries = entries,
                BackgroundColor = SKColor.Parse(Color.Transparent.ToHex()),
                Margin = 0
            };            
        }
    }
}

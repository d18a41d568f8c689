// Stand-in for the Microcharts and Microcharts.Forms packages (not served by any registry): the
// chart model that the app fills and the view that holds it. Nothing is drawn.
using System.Collections.Generic;
using SkiaSharp;
using Xamarin.Forms;

namespace Microcharts
{
    public class Entry
    {
        public Entry(float value) => Value = value;

        public float Value { get; }
        public SKColor Color { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<Entry> Entries { get; set; }
        public SKColor BackgroundColor { get; set; }
        public float Margin { get; set; }
    }

    public class DonutChart : Chart
    {
        public float HoleRadius { get; set; }
    }
}

namespace Microcharts.Forms
{
    public class ChartView : View
    {
        public static readonly BindableProperty ChartProperty =
            BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView));

        public Chart Chart { get => (Chart)GetValue(ChartProperty); set => SetValue(ChartProperty, value); }
    }
}

/*
 * Layout listener that binary-searches the largest pixel text size at which two things fit. The
 * text must fit the width left in the view's grandparent, and a sample of all letters must fit
 * 62.5% of that view's height. It applies the size and, when the measured width differs from the
 * view's width, updates the Forms label's WidthRequest.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace ObriMex.Droid.Effects
{
    class ShrinkTextOnLayoutChangeListener : Java.Lang.Object, View.IOnLayoutChangeListener
    {
        const string textMeasure = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        const float threshold = 0.5f; // How close we have to be to the end goal before stopping.

        readonly TextView textView;
        readonly Xamarin.Forms.Label label;

        public ShrinkTextOnLayoutChangeListener(TextView textView, Xamarin.Forms.Label label)
        {
            this.textView = textView;
            this.label = label;
        }

        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            // Skips layouts where the view has no size yet.
            if (textView.Width <= 0 || textView.Height <= 0)
            {
                return;
            }

            // The text view must sit two levels below a ViewGroup; the casts fail otherwise.
            View parentView = (View)textView.Parent.Parent;
            ViewGroup group = (ViewGroup)parentView;
            int cumulativeWidth = 0;

            for (int i = 0; i < group.ChildCount; i++)
            {
                View childView = group.GetChildAt(i);
                cumulativeWidth += childView.Width;
            }
            // The grandparent's width minus all its children's widths, adding the text view's own
            // width back; e.g. 300 − 220 + 120 = 200.
            int availableWidth = parentView.Width - cumulativeWidth + textView.Width;
            float availableHeight = parentView.Height * 0.625f;
            // ApplyDimension with Px returns the value unchanged, so the search range is 1 to
            // availableHeight pixels.
            float high = ConvertSpToPixels(availableHeight, textView.Context);
            float low = 1f;

            Paint paint = new Paint(textView.Paint);
            Rect bounds = new Rect();

            // Each step halves the range; from 1..50 it takes 7 steps to get within 0.5. low moves
            // only to sizes that fit, so it ends as the largest fitting size tried, or 1.
            while ((high - low) > threshold)
            {
                float size = (high + low) / 2;
                paint.TextSize = size;
                paint.GetTextBounds(textMeasure, 0, textMeasure.Length, bounds);
                if (paint.MeasureText(textView.Text) >= availableWidth || bounds.Height() >= availableHeight)
                {
                    high = size;
                }
                else
                {
                    low = size;
                }
            }

            textView.SetTextSize(ComplexUnitType.Px, low);

            var width = paint.MeasureText(textView.Text);
            if (textView.Width != (int)width)
            {
                // Divides the pixel width by the pixel size of one sp.
                label.WidthRequest = width / ConvertPxToSp(1, textView.Context);
            }
        }

        static float ConvertSpToPixels(float sp, Context context)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Px, sp, context.Resources.DisplayMetrics);
        }

        static float ConvertPxToSp(float px, Context context)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Sp, px, context.Resources.DisplayMetrics);
        }
    }
}

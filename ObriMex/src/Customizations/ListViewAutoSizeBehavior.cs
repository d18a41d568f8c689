/*
 * Sizes a ListView's HeightRequest to fit all of its rows. Each time an item appears or
 * disappears, it counts the items in ItemsSource and measures one row by building a cell from
 * ItemTemplate bound to that item. It multiplies that row height by the count, adding a
 * per-platform padding per row. Header and footer heights are added last. The attached ListView is
 * kept in a field, so the handlers stop acting once it is detached.
 */
using System;
using System.Linq;
using Xamarin.Forms;
 
namespace ObriMex.Customizations
{
    public class ListViewAutoSizeBehavior : Behavior<ListView>
    {
        #region Fields
        private ListView _ListView;
        /// <summary>
        /// Added to every row and once more overall; the constructor picks the amount by runtime
        /// platform.
        /// </summary>
        private readonly int _extraPaddingPerRow;
        #endregion
 
        #region Constructor
        public ListViewAutoSizeBehavior()
        {
 
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    _extraPaddingPerRow = 6;
                    break;
                case Device.iOS:
                    _extraPaddingPerRow = 4;
                    break;
                case Device.UWP:
                    _extraPaddingPerRow = 2;
                    break;
                default:
                    _extraPaddingPerRow = 2;
                    break;
            }
        }
        #endregion
 
        #region Overrides
        protected override void OnAttachedTo(ListView bindable)
        {
            bindable.ItemAppearing += AppearanceChanged;
            bindable.ItemDisappearing += AppearanceChanged;
            // UpdateHeight returns early while this is null, so it must be set for any resizing to
            // happen.
            _ListView = bindable;
        }
 
        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.ItemAppearing -= AppearanceChanged;
            bindable.ItemDisappearing -= AppearanceChanged;
            _ListView = null;
        }
        #endregion
 
        #region Private Methods
        void AppearanceChanged(object sender, ItemVisibilityEventArgs e)
        {
            UpdateHeight(e.Item);
        }
 
        void UpdateHeight(object item)
        {
            if (_ListView == null || _ListView.ItemsSource == null)
                return;
            // Enumerates the whole source on every appear or disappear event.
            var count = _ListView.ItemsSource.Cast<object>().Count();
            if (_ListView.HasUnevenRows)
            {
                double height = 0;
                if (height.Equals(VisualElement.HeightRequestProperty.DefaultValue))
                    height = 0;
                height += MeasureRowHeight(item);
                // Every row is sized like the measured item: row 40, padding 6 and 5 items give
                // (40+6)*5+6 = 236, before header and footer.
                SetHeight((height + _extraPaddingPerRow) * count + _extraPaddingPerRow);
                return;
            }
            // Only acts while RowHeight is still the default; once it is set below, later events
            // change nothing.
            if (_ListView.RowHeight == (int)ListView.RowHeightProperty.DefaultValue)
            {
                // We don't have a row height set, so let's calc it and set it
                var rowHeight = MeasureRowHeight(item);
                _ListView.RowHeight = rowHeight + _extraPaddingPerRow;
                // Set the height of the ListView.
                SetHeight((rowHeight + _extraPaddingPerRow) * count + _extraPaddingPerRow);
            }
        }
 
        int MeasureRowHeight(object item)
        {
            var cell = (Cell)_ListView.ItemTemplate.CreateContent();
            cell.BindingContext = item;
            var measured = cell.RenderHeight;
            // Rounds up to a whole unit: 39.3 leaves 0.3, and 39.3 + 0.7 gives 40.
            var leftover = measured % 1;
            if (leftover > 0) // there's extra stuff, round up
                measured = measured + (1 - leftover);
            return (int)measured;
        }
 
        void SetHeight(double height)
        {
            // Header and Footer may be plain objects; only VisualElement ones add their current
            // Height.
            if (_ListView.Header is VisualElement header)
                height += header.Height;
            if (_ListView.Footer is VisualElement footer)
                height += footer.Height;
            _ListView.HeightRequest = height;
        }

        #endregion
    }
}

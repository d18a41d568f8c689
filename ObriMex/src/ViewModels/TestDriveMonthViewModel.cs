/*
 * Holds one Test Drive month's flags and usage for binding. Setting DataRaw converts it through
 * BytesToGBytesConverter with the invariant culture into Data, and setting Data derives Value.
 */
using System;
using System.Text;
using ObriMex.Customizations;

namespace ObriMex.ViewModels
{
    public class TestDriveMonthViewModel : BaseViewModel
    {
        private int index;
        private bool enabled;
        private bool selected;
        private bool ended;
        private double? dataRaw;
        private float data;
        private float value;

        public int Index
        {
            get => index;
            set => SetPropertyValue(ref index, value);
        }

        public bool Enabled
        {
            get => enabled;
            set => SetPropertyValue(ref enabled, value);
        }

        public bool Selected
        {
            get => selected;
            set => SetPropertyValue(ref selected, value);
        }

        public bool Ended
        {
            get => ended;
            set => SetPropertyValue(ref ended, value);
        }

        public double? DataRaw
        {
            get => dataRaw;
            set
            {
                SetPropertyValue(ref dataRaw, value);
                Data = (float)new BytesToGBytesConverter().Convert(value, null, null, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public float Data
        {
            get => data;
            private set
            {
                SetPropertyValue(ref data, value);
                // Value scales Data against 10: Data 2.5 gives 25 and Data 10 gives 100. A Data of
                // zero yields 0.01 instead of 0.
                Value = value / 10 * 100;
                if (Value == 0)
                {
                    Value = 0.01f;
                }
            }
        }

        public float Value
        {
            get => value;
            private set => SetPropertyValue(ref this.value, value);
        }

        /// <summary>
        /// Exceeded means Data is above 10 in a month that hasn't ended. Text shows the 1-based
        /// month number, so index 2 gives "MES 3".
        /// </summary>
        public bool Exceeded => !Ended && Data > 10;

        public string Text => $"MES {Index + 1}";
    }
}

/*
 * Holds the bindable flags and formatted values that the balance and consumption view models
 * share, and each setter raises change notification through SetPropertyValue. RemainingDataRaw
 * keeps a numeric value and, on every set, also writes a readable text form into RemainingData, so
 * views can bind to the text while derived classes assign only the number. Derived classes set the
 * status-indicator flags in combination: StopStatusIndicator after a successful load,
 * StopStatusIndicatorWithError after a failure, and CustomMessageInstedOfErrorStatusIndicator to
 * choose which message goes with the stop. DataUnavailable, ShowError and ShowData tell the view
 * whether to grey out, flag or show the values.
 */
using System;
using System.Globalization;
using System.Text;
using ObriMex.Customizations;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class BasePartialViewModel : BaseViewModel
{
    private bool valueError = false;
    private bool refreshSuccess = false;
    private bool dataUnavailable = false;
    private bool showData = false;
    private bool showError = false;

    /// <summary>
    /// Protected so that a derived class overriding RemainingDataRaw can write the same storage
    /// that the base getter reads.
    /// </summary>
    protected double remainingDataRaw;

    public bool DataUnavailable
    {
        get
        {
            return dataUnavailable;
        }
        set
        {
            SetPropertyValue(ref dataUnavailable, value);
        }
    }

    public bool ShowData
    {
        get
        {
            return showData;
        }
        set
        {
            SetPropertyValue(ref showData, value);
        }
    }

    public bool ShowError
    {
        get
        {
            return showError;
        }
        set
        {
            SetPropertyValue(ref showError, value);
        }
    }

    public bool ValueError
    {
        get
        {
            return valueError;
        }
        set
        {
            SetPropertyValue(ref valueError, value);
        }
    }

    public bool RefreshSuccess
    {
        get
        {
            return refreshSuccess;
        }
        set
        {
            SetPropertyValue(ref refreshSuccess, value);
        }
    }

    /// <summary>
    /// Virtual; ConsumptionViewModel overrides it with the same store-then-format steps.
    /// </summary>
    public virtual double RemainingDataRaw
    {
        get
        {
            return remainingDataRaw;
        }
        set
        {
            SetPropertyValue(ref remainingDataRaw, value);
            // The converter is called directly with no target type or parameter and with the
            // invariant culture; the "as string" cast yields null if the converter returns
            // anything other than a string.
            var remainingDataAux = new BytesToReadableConverter().Convert(value,
                                                                            null,
                                                                            null,
                                                                            CultureInfo.InvariantCulture) as string;
            // Assigned through the property and not the field, so bindings on RemainingData are
            // told of the change.
            RemainingData = remainingDataAux;
        }
    }

    private string remainingData;
    public string RemainingData
    {
        get
        {
            return remainingData;
        }
        set
        {
            SetPropertyValue(ref remainingData, value);
        }
    }

    //Status indicator properties.
    private string completeMessageStatusIndicator;
    /// <summary>
    /// Derived classes fill this from the loaded result's last-modification description once data
    /// is available.
    /// </summary>
    public string CompleteMessageStatusIndicator
    {
        get
        {
            return completeMessageStatusIndicator;
        }
        set
        {
            SetPropertyValue(ref completeMessageStatusIndicator, value);
        }
    }

    /// <summary>
    /// Set to true after a successful load; StopStatusIndicatorWithError is its failure
    /// counterpart.
    /// </summary>
    private bool stopStatusIndicator = false;
    public bool StopStatusIndicator
    {
        get
        {
            return stopStatusIndicator;
        }
        set
        {
            SetPropertyValue(ref stopStatusIndicator, value);
        }
    }

    private bool stopStatusIndicatorWithError = false;
    public bool StopStatusIndicatorWithError
    {
        get
        {
            return stopStatusIndicatorWithError;
        }
        set
        {
            SetPropertyValue(ref stopStatusIndicatorWithError, value);
        }
    }

    private bool runStatusIndicator = false;
    public bool RunStatusIndicator
    {
        get
        {
            return runStatusIndicator;
        }
        set
        {
            SetPropertyValue(ref runStatusIndicator, value);
        }
    }

    /// <summary>
    /// Set to true together with a stop flag when the indicator should show a custom message, and
    /// to false when nothing was ever loaded and the plain error state is wanted.
    /// </summary>
    private bool customMessageInstedOfErrorStatusIndicator = false;
    public bool CustomMessageInstedOfErrorStatusIndicator
    {
        get
        {
            return customMessageInstedOfErrorStatusIndicator;
        }
        set
        {
            SetPropertyValue(ref customMessageInstedOfErrorStatusIndicator, value);
        }
    }

    /// <summary>
    /// Derived InitializeAsync methods set this to true only when their section is shown to the
    /// current user.
    /// </summary>
    private bool executeTap;
    public bool ExecuteTap
    {
        get
        {
            return executeTap;
        }
        set
        {
            SetPropertyValue(ref executeTap, value);
        }
    }

}
}

/*
 * Declares asynchronous analytics tracking for app events, views, user actions, timings and
 * exceptions. Every overload tied to a view model is constrained to BaseViewModel subtypes.
 */
using System;
using System.Threading.Tasks;
using ObriMex.ViewModels;

namespace ObriMex.Services
{
    public interface IAnalyticsService
    {
        Task TrackAppEventAsync(string element, string label);
        Task TrackViewAsync<T>(T viewModel) where T : BaseViewModel;
        Task TrackEventAsync<T>(T viewModel, UIAction action, string element) where T : BaseViewModel;
        /// <summary>
        /// Takes the same arguments as the overload above, plus a label string.
        /// </summary>
        Task TrackEventAsync<T>(T viewModel, UIAction action, string element, string label) where T : BaseViewModel;
        Task TrackTimeAsync<T>(TimeSpan time, T viewModel, string variable, string label) where T : BaseViewModel;
        Task TrackExceptionAsync(string description, bool isFatal);
        Task TrackExceptionAsync(Exception exception, bool isFatal);
    }

    /// <summary>
    /// The kinds of user interaction that are passed as the action argument of TrackEventAsync.
    /// </summary>
    public enum UIAction
    {
        Swipe,
        Click,
        Ok,
        Error,
        Info
    }
}

/*
 * Declares view-model-first navigation on Xamarin.Forms. Targets are BaseViewModel types, given
 * either as generic arguments or as Type values, with optional parameter objects. It also covers
 * popups and back-stack control.
 */
using System;
using System.Threading.Tasks;
using ObriMex.ViewModels;
using Xamarin.Forms;

namespace ObriMex.Services
{
    public interface INavigationService
    {
        /// <summary>
        /// This is exposed as a Task, so callers must await it to get the current Page.
        /// </summary>
        Task<Page> CurrentPage { get; }
        Task<bool> ReInitCurrentPage(object navigationData);

        Task InitializeAsync();

        Task NavigateToFirstPageAsync();
        /// <summary>
        /// isRoot defaults to false. The generic overloads and the Type-based overloads take the
        /// same options.
        /// </summary>
        Task NavigateToAsync<TViewModel>(bool isRoot = false) where TViewModel : BaseViewModel;
        Task NavigateToAsync<TViewModel>(object parameter, bool isRoot = false) where TViewModel : BaseViewModel;
        Task NavigateToAsync(Type viewModelType, bool isRoot = false);
        Task NavigateToAsync(Type viewModelType, object parameter, bool isRoot = false);

        Task NavigateToPopupAsync<TViewModel>(bool animate = true) where TViewModel : BaseViewModel;
        Task NavigateToPopupAsync<TViewModel>(object parameter, bool animate = true) where TViewModel : BaseViewModel;

        Task NavigateBackAsync();
        Task RemoveLastFromBackStackAsync();

        /// <summary>
        /// Because of params, callers can pass any number of view model types, including none.
        /// </summary>
        Task<bool> AnyPopupOpenedAsync(params Type[] viewModels); 
        Task PopPopupAsync();
    }
}

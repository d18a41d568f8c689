using System;
using System.Windows.Input;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class BannersViewModel : BaseViewModel
{
    private IBannersManager bannersManager;

    public IAsyncCommand TapImageCommand
    {
        // The command parameter is cast straight to int; a parameter that is null or not a boxed
        // int throws inside the command.
        get { return new AsyncCommand(orderId => TapImageAsync((int)orderId)); }
    }

    public IAsyncCommand SwipeCommand
    {
        get { return new AsyncCommand(orderId => SwipeAsync((int)orderId)); }
    }

    private Banners bannersSource;
    public Banners BannersSource
    {
        get
        {
            return bannersSource;
        }
        set
        {
            SetPropertyValue(ref bannersSource, value);
        }
    }

    public BannersViewModel(IBannersManager bannersManager)
    {
        this.bannersManager = bannersManager;

        // InitializeAsync is started on a thread-pool thread, and GetBannersAsync inside it is not
        // awaited, so initialization returns before the banners load.
        Task.Run(() => InitializeAsync(null));
    }

    public override Task InitializeAsync(object navigationData)
    {
        IsBusy = true;
        GetBannersAsync();
        return Task.FromResult(true);
    }

    //Bind method to command with the closured int orderId funcion defines
    private Task TapImageAsync(int orderId)
    {
        return TryExecute(async () =>
        {
            await analyticsService.TrackEventAsync(this, UIAction.Click, $"Banner {orderId}");

            // SingleOrDefault throws if two banners share the same Order, and gives null if no
            // banner matches.
            var link = BannersSource.SingleOrDefault(i => i.Order == orderId);

            await LinkeableItemsHelper.HandleLink(navigationService, link); //Its a child class so it will pass the object
        });
    }

    private Task SwipeAsync(int orderId)
    {
        return TryExecute(async () =>
        {
            await analyticsService.TrackEventAsync(this, UIAction.Swipe, $"Banner {orderId}");
        });
    }

    /// get the banners
    private Task GetBannersAsync()
    {
        return TryExecute(async () =>
        {
            IsBusy = true;

            var result = await bannersManager.GetBannersAsync(authenticationManager.AuthenticatedUser.MobilePhone,
                                                                       SetBannersAsync);

            // An empty banner list from the direct result leaves IsBusy set and BannersSource
            // unchanged; only the callback clears IsBusy.
            if (result.Data != null && result.Data.Count > 0)
            {
                IsBusy = false;
                BannersSource = result.Data;
            }
        },
        ex =>
        {//handle exceptions while loading
            //Do nothing with errors while refreshing banners. They are not shown i UI, just log the exception
            return Task.CompletedTask;
        });
    }

    //Set the data in the UI thread
    private Task SetBannersAsync(Result<Banners> result, Exception exception)
    {
        return TryExecute(async () =>
        {
            //This task will catch any exception coming from the tap events, so we need to rethrow it to make the load fail
            if (exception != null)
            {
                throw exception;
            }
            //Setting the data in the interface
            if (result != null && result.Data != null)
            {
                // Only banners delivered through the callback get SetClickableAll; banners
                // assigned from the direct result are shown without it.
                result.Data.SetClickableAll();
                BannersSource = result.Data;
            }

            IsBusy = false;
            await Task.FromResult(false);
        },
        ex =>
        {//handle exceptions while loading
            //Do nothing with errors while refreshing banners. They are not shown i UI, just log the exception
            return Task.CompletedTask;
        });
    }
}
}

/*
 * Declares asynchronous dialogs: an error message, and a confirmation that receives an Action for
 * its accept choice.
 */
using System;
using System.Threading.Tasks;


namespace ObriMex.Services
{
    public interface IDialogService
    {
        Task ShowErrorAsync(string message);
        Task ShowConfirmAsync(string title, string message, string cancel, string accept, Action acceptAction);
    }
}

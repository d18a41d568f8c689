/*
 * Abstract popup base exposing a message text and a result type.
 */
using ObriMex.Models;

namespace ObriMex.ViewModels
{
    public abstract class ResultViewModel : BasePopupViewModel
    {
        public abstract string Text { get; }
        public abstract ResultType Result { get; }
    }
}

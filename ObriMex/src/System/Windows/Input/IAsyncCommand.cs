/*
 * Extends ICommand in System.Windows.Input with awaitable execution, with or without a parameter.
 */
using System.Threading.Tasks;

namespace System.Windows.Input
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();
        Task ExecuteAsync(object parameter);
    }
}

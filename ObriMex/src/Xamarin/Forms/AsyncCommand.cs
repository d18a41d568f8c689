/*
 * Commands that wrap Task-returning delegates: the base Command runs them without awaiting, while
 * ExecuteAsync lets callers await the same delegate directly.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class AsyncCommand : Command, IAsyncCommand
    {
        private readonly Func<Task> noParamCommand;
        private readonly Func<object, Task> paramCommand;

        public AsyncCommand(Func<Task> execute) : base(() => execute())
        {
            noParamCommand = execute;
        }

        public AsyncCommand(Func<object, Task> execute) : base((obj) => execute(obj))
        {
            paramCommand = execute;
        }

        /// <summary>
        /// Only usable on instances built with the parameterless delegate; otherwise noParamCommand
        /// is null.
        /// </summary>
        public Task ExecuteAsync()
        {
            return noParamCommand();
        }

        public Task ExecuteAsync(object parameter)
        {
            return paramCommand(parameter);
        }
    }

    public class AsyncCommand<T> : Command
    {
        /// <summary>
        /// The command parameter is cast to T, so a parameter of another type throws
        /// InvalidCastException when the command runs.
        /// </summary>
        public AsyncCommand(Func<T, Task> execute) : base((obj) => execute((T)obj))
        {
        }
    }
}

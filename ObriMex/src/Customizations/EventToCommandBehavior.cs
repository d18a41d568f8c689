/*
 * Forwards a named event of a view to an ICommand, finding the event by reflection when the
 * behavior is attached. The behavior copies the view's BindingContext and follows its changes, so
 * command bindings resolve against the same view model as the view. Detaching removes both the
 * event handler and the context subscription.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    /// <summary>
    /// Runs Command, with the event's arguments as parameter, each time the view raises the event
    /// named EventName. The behavior takes the view's BindingContext, so Command can be bound to
    /// the view model.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        View view;
        EventInfo eventInfo;
        Delegate handler;

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            view = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;

            // EventName must already be set when the behavior is attached. A name the view's type
            // lacks throws ArgumentException naming that type.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{bindable.GetType().Name} has no event '{EventName}'.");
            // OnEvent is bound to the event's own delegate type. This works for any handler shape
            // that fits (object, EventArgs-derived), such as EventHandler<TextChangedEventArgs>.
            handler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            eventInfo?.RemoveEventHandler(bindable, handler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            view = null;
            base.OnDetachingFrom(bindable);
        }

        void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = view.BindingContext;

        void OnEvent(object sender, EventArgs e)
        {
            // The event args object is passed to both CanExecute and Execute. With no Command
            // bound, the event is ignored.
            if (Command != null && Command.CanExecute(e))
                Command.Execute(e);
        }
    }
}

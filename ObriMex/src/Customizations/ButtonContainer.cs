/*
 * Makes a tappable frame that, when tapped, can shake sideways and then runs a bound command with
 * its parameter. A tap recognizer added in the constructor drives that path. Setting Selected
 * recolours the frame and pushes the same value into SelectionBox children, either direct ones or
 * those one level down inside the first child.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObriMex.Customizations
{
    public class ButtonContainer : Frame
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ButtonContainer), null, BindingMode.OneWay);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ButtonContainer), null, BindingMode.OneWay);
        /// <summary>
        /// Both colours default to White, so selection shows no colour change until they are set.
        /// They are read only when Selected changes, so changing a colour later has no effect until
        /// the next toggle.
        /// </summary>
        public static readonly BindableProperty BackgroundSelectedProperty = BindableProperty.Create(nameof(BackgroundSelected), typeof(Color), typeof(ButtonContainer), Color.White, BindingMode.OneWay);
        public static readonly BindableProperty BackgroundUnselectedProperty = BindableProperty.Create(nameof(BackgroundUnselected), typeof(Color), typeof(ButtonContainer), Color.White, BindingMode.OneWay);
        /// <summary>
        /// The callback runs only when the value actually changes, so the default false never
        /// triggers it and leaves the initial background untouched.
        /// </summary>
        public static readonly BindableProperty SelectedProperty = BindableProperty.Create(nameof(Selected), typeof(bool), typeof(ButtonContainer), false, BindingMode.OneWay, null, SelectedPropertyChanged);
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(bool), typeof(ButtonContainer), false, BindingMode.OneWay);

        /// <summary>
        /// Chooses where ManageChildrenSelection looks for SelectionBox items; it is recomputed
        /// there on every selection change.
        /// </summary>
        bool SelectionBoxInFirstLevel;

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public Color BackgroundSelected { get => (Color)GetValue(BackgroundSelectedProperty); set => SetValue(BackgroundSelectedProperty, value); }
        public Color BackgroundUnselected { get => (Color)GetValue(BackgroundUnselectedProperty); set => SetValue(BackgroundUnselectedProperty, value); }
        public bool Selected { get => (bool)GetValue(SelectedProperty); set => SetValue(SelectedProperty, value); }
        public bool Animation { get => (bool)GetValue(AnimationProperty); set => SetValue(AnimationProperty, value); }

        static void SelectedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var btn = (ButtonContainer)bindable;
            var isSelected = (bool)newValue;
            ManageChildrenSelection(btn, isSelected);
            // The background is set after the children are updated, from whichever colour matches
            // the new state.
            btn.BackgroundColor = isSelected ? btn.BackgroundSelected : btn.BackgroundUnselected;
        }

        /// <summary>
        /// Gathers candidate Layouts and updates them. For example, a Frame whose first child is a
        /// StackLayout holding two SelectionBox items updates both. Deeper nesting is not reached.
        /// </summary>
        static void ManageChildrenSelection(ButtonContainer btn, bool isSelected)
        {
            System.Collections.Generic.IList<Layout> layouts = null;

            // The flag is only true if a SelectionBox is a direct child when the selection changes.
            // Otherwise the nested path is taken.
            btn.SelectionBoxInFirstLevel = btn.Children.OfType<SelectionBox>().Any();
            if (btn.SelectionBoxInFirstLevel)
            {
                layouts = btn.Children.OfType<Layout>().ToList();
            }
            else
            {
                // Unless the flag was set, only the Layout children of the first child are
                // visited, and only when that child is a Layout.
                layouts = (btn.Children.FirstOrDefault() as Layout)?.Children.OfType<Layout>().ToList()
                          ?? new System.Collections.Generic.List<Layout>();
            }
            // Layouts that are not SelectionBox are skipped without change.
            foreach (var item in layouts)
            {
                if (item is SelectionBox)
                    ((SelectionBox)item).Selected = isSelected;
            }
        }

        /// <summary>
        /// Each read builds a new Command; Initialize reads it once per call.
        /// </summary>
        ICommand TransitionCommand => new Command(
                async () =>
                {
                    if (Animation)
                    {
                        await Animate();
                    }

                    // Because the animation is awaited first, the bound command runs only after
                    // the shake ends. With no Command set, a tap only animates.
                    if (Command != null)
                    {
                        Command.Execute(CommandParameter);
                    }
                });

        /// <summary>
        /// Moves the frame to x = -20, then +20, then back to 0, at 100 ms each, about 300 ms in
        /// total.
        /// </summary>
        private async Task Animate()
        {
            await this.TranslateTo(-20, 0, 100);
            await this.TranslateTo(20, 0, 100);
            await this.TranslateTo(0, 0, 100);
        }

        public ButtonContainer()
        {
            Initialize();

            // This value is overwritten by ManageChildrenSelection before it is used.
            if (Children != null && Children.Count > 0)
            {
                SelectionBoxInFirstLevel = Children.OfType<SelectionBox>()
                         .Any();
            }
        }

        public void Initialize()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = TransitionCommand });
        }
    }
}

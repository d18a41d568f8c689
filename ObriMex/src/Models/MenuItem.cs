/*
 * Menu entry for the UI: icon, title, state flags, and commands for tapping and for help.
 */
using System.Windows.Input;

namespace ObriMex.Models
{
    public class MenuItem
    {
        public MenuItem()
        {
        }

        public MenuItem(string icon, string title, bool hasHelpIcon, bool isLast, ICommand tapCommand, bool isEnabled = true, ICommand helpCommand = null)
        {
            Icon = icon;
            Title = title;
            HasHelpIcon = hasHelpIcon;
            IsLast = isLast;
            IsEnabled = isEnabled;
            TapCommand = tapCommand;
            // Help is set only here, so it is true exactly when a help command was passed;
            // assigning HelpCommand later does not update it, and HasHelpIcon is set separately.
            Help = helpCommand != null;
            HelpCommand = helpCommand;
        }

        public string Icon { get; set; }

        public string Title { get; set; }

        public bool HasHelpIcon { get; set; }

        public bool IsLast { get; set; }

        public bool IsEnabled { get; set; }

        public ICommand TapCommand { get; set; }

        public bool Help { get; set; }

        public ICommand HelpCommand { get; set; }
    }
}

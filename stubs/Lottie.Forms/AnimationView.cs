// Stand-in for the Lottie.Forms package (not served by any registry): the animation view with
// the members that the app sets and calls. Play runs the playback commands at once; nothing is
// drawn.
using System.Windows.Input;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        public static readonly BindableProperty LoopProperty =
            BindableProperty.Create(nameof(Loop), typeof(bool), typeof(AnimationView), false);
        public static readonly BindableProperty PlaybackStartedCommandProperty =
            BindableProperty.Create(nameof(PlaybackStartedCommand), typeof(ICommand), typeof(AnimationView));
        public static readonly BindableProperty PlaybackFinishedCommandProperty =
            BindableProperty.Create(nameof(PlaybackFinishedCommand), typeof(ICommand), typeof(AnimationView));

        public bool Loop { get => (bool)GetValue(LoopProperty); set => SetValue(LoopProperty, value); }
        public ICommand PlaybackStartedCommand { get => (ICommand)GetValue(PlaybackStartedCommandProperty); set => SetValue(PlaybackStartedCommandProperty, value); }
        public ICommand PlaybackFinishedCommand { get => (ICommand)GetValue(PlaybackFinishedCommandProperty); set => SetValue(PlaybackFinishedCommandProperty, value); }

        /// <summary>The animation's file name.</summary>
        public string Animation { get; set; }

        public void Play()
        {
            PlaybackStartedCommand?.Execute(null);
            PlaybackFinishedCommand?.Execute(null);
        }
    }
}

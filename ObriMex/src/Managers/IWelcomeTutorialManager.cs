/*
 * Tracks whether the welcome tutorial was seen and supplies its steps.
 */
using ObriMex.Models;

namespace ObriMex.Managers
{
    public interface IWelcomeTutorialManager 
    {
        bool WelcomeTutorialSeen { get; }
        void WelcomeTutotial_MarkAsWatched();
        WelcomeTutorialSteps GetSteps();
    }
}

/*
 * Checks that a responsive font behavior shrinks a label's font on a 320-wide screen, keeps
 * scaling later size changes while attached, and stops once removed.
 */
using ObriMex.Customizations;
using Xamarin.Forms;

namespace ObriMex.Tests;

public class ResponsiveFontBehaviorTests
{
    [Fact]
    public async Task OnANarrowScreenTheFontIsScaledUntilTheBehaviorIsRemoved()
    {
        ObriMex.Host.FormsPlatform.Init();
        App.ScreenWidth = 320;
        var label = new Label { FontSize = 16 };
        var behavior = new ResponsiveFontBehavior();
        label.Behaviors.Add(behavior);
        // At width 320 the expected size is three quarters of the set one: 16 becomes 12.
        Assert.Equal(12, label.FontSize);

        await Task.Delay(300);
        label.FontSize = 20;
        // Later assignments are scaled by the same factor, so 20 reads back as 15.
        Assert.Equal(15, label.FontSize);

        await Task.Delay(300);
        label.Behaviors.Remove(behavior);
        label.FontSize = 20;
        // Once detached, the assigned size stays unscaled.
        Assert.Equal(20, label.FontSize);
    }
}

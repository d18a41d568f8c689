/*
 * Wraps a context in one whose configuration pins font scale to 1, so text sizes come out the same
 * whatever the device's font-size setting is.
 */
using Android.Content;
using Android.Content.Res;

namespace ObriMex.Droid.Utils
{
    public class ContextWrapper : Android.Content.ContextWrapper
    {
        public ContextWrapper(Context context) : base(context)
        {
        }


        public static ContextWrapper Wrap(Context context)
        {
            Resources res = context.Resources;
            Configuration configuration = res.Configuration;
            configuration.FontScale = 1;
            context = context.CreateConfigurationContext(configuration);
            return new ContextWrapper(context);
        }
    }
}

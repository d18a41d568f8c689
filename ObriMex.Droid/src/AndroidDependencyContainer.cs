/*
 * Registers the Android implementations of six shared service interfaces as constant instances in
 * DependencyContainer, then calls Initialize once all six are registered.
 */
using ObriMex.Droid.Services;
using ObriMex.Droid.Utils;
using ObriMex.Repositories;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Droid
{
    public class AndroidDependencyContainer
    {
        public static void RegisterDependencies()
        {
            DependencyContainer.RegisterConstant<IDatabaseConnection>(new SQLiteClient());
            DependencyContainer.RegisterConstant<IFileStorage>(new FileStorage());
            DependencyContainer.RegisterConstant<IDeviceInfo>(new DeviceInfo());
            DependencyContainer.RegisterConstant<IStatusBar>(new StatusBar());
            DependencyContainer.RegisterConstant<IApplicationService>(new ApplicationService());
            DependencyContainer.RegisterConstant<IPushNotifications>(new PushNotifications.PushNotifications());
            DependencyContainer.Initialize();
        }
    }
}

/*
 * Registers the application's services with the Ninject kernel that Program builds at startup, so
 * each interface resolves to its concrete class. All services and MainForm are singletons, so
 * every consumer shares one instance. VatSpyAppContext is bound to itself in the default transient
 * scope.
 */
using Ninject;
using Ninject.Extensions.Factory;
using Ninject.Modules;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Core;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Snapshots;
using BelnoBex.Quamerio.VatSpy.Ui.Forms;
using BelnoBex.Quamerio.VatSpy.Ui.Map;

namespace BelnoBex.Quamerio.VatSpy
{
    class Bindings : NinjectModule
    {
        public override void Load()
        {
            Bind<VatSpyAppContext>().ToSelf();
            Bind<IApplicationUpdateManager>().To<ApplicationUpdateManager>().InSingletonScope();

            // ToFactory generates an IFormFactory implementation at runtime whose methods ask the
            // kernel for the requested form, so forms get their dependencies injected.
            Bind<IFormFactory>().ToFactory();
            Bind<MainForm>().ToSelf().InSingletonScope();

            Bind<IVatSpyConfig>().To<VatSpyConfig>().InSingletonScope();
            Bind<IProxyConfigurator>().To<ProxyConfigurator>().InSingletonScope();
            Bind<IDataManager>().To<DataManager>().InSingletonScope();
            Bind<IDataUpdateManager>().To<DataUpdateManager>().InSingletonScope();
            Bind<ISnapshotManager>().To<SnapshotManager>().InSingletonScope();
            Bind<IMapManager>().To<MapManager>().InSingletonScope();
        }
    }
}

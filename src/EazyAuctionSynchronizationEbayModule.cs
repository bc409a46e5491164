/*
 * Registers this assembly's three call implementations against their contract interfaces through
 * the injected type registrar when Initialize runs, while Shutdown does nothing. The static Name
 * and FileName give the module's type name and the path of the assembly it was loaded from.
 */
using CYLATRO.Infrastructure.Modularity;

using CYLATRO.Infrastructure.Ioc;

using CYLATRO.Wawi.Contracts.Marktplatzverwaltung.Sync.eBay;

namespace CYLATRO.Wawi.EazyAuction.Synchronization.Ebay
{
    public class EazyAuctionSynchronizationEbayModule : IModule
    {
        private readonly ITypeRegistrar _typeRegistrar;

        public EazyAuctionSynchronizationEbayModule(ITypeRegistrar typeRegistrar)
        {
            _typeRegistrar = typeRegistrar;
        }

        // Properties

        public static string Name => nameof(EazyAuctionSynchronizationEbayModule);
        public static string FileName => typeof(EazyAuctionSynchronizationEbayModule).Assembly.Location;

        // Methods
        public void Initialize()
        {
            _typeRegistrar.RegisterType<IEbayCallDeleteItemPlanning, Item.Planning.DeleteItemPlanning>();
            _typeRegistrar.RegisterType<IUploadPictures, Pictures.UploadPictures>();
            _typeRegistrar.RegisterType<ISynchronize, Synchronize>();
        }

        public void Shutdown()
        {
        }
    }
}

// Stand-in for the host's contracts, which are not public: its module system and its type
// container. The registrar hands each registration on to Microsoft.Extensions.DependencyInjection.
using Microsoft.Extensions.DependencyInjection;

namespace CYLATRO.Infrastructure.Modularity
{
    public interface IModule
    {
        void Initialize();

        void Shutdown();
    }
}

namespace CYLATRO.Infrastructure.Ioc
{
    public interface ITypeRegistrar
    {
        void RegisterType<TFrom, TTo>() where TTo : TFrom;
    }

    // Maps each type as transient; the host adds its own services and resolves from Services.
    public class TypeRegistrar : ITypeRegistrar
    {
        public IServiceCollection Services { get; } = new ServiceCollection();

        public void RegisterType<TFrom, TTo>() where TTo : TFrom
        {
            Services.AddTransient(typeof(TFrom), typeof(TTo));
        }
    }
}

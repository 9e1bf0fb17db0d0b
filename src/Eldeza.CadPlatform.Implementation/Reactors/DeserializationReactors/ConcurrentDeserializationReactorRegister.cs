/*
 * Connects the deserialization reactor to the CAD environment for the application's lifetime. It
 * adds the reactor to the extended environment's deserialization reactor manager on initialization
 * and removes the same instance on deinitialization.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Eldeza.CadPlatform.Reactors.DeserializationReactors;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.DeserializationReactors;

[ApplicationLifetimeReactor]
internal sealed class ConcurrentDeserializationReactorRegister : IConcurrentApplicationLifetimeReactor
{
    private readonly ICadDbObjectDeserializationReactor _dbObjectDeserializationReactor;

    public ConcurrentDeserializationReactorRegister(ICadDbObjectDeserializationReactor dbObjectDeserializationReactor)
    {
        dbObjectDeserializationReactor.ThrowIfNull();
        _dbObjectDeserializationReactor = dbObjectDeserializationReactor;
    }
    
    /// <summary>
    /// Registers the instance held since construction, so OnDeinitialize removes exactly this
    /// reactor.
    /// </summary>
    public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
    {
        extendedCadEnvironment.DbObjectDeserializationReactorManager.AddDeserializationReactor(_dbObjectDeserializationReactor);
    }

    public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
    {
        extendedCadEnvironment.DbObjectDeserializationReactorManager.RemoveDeserializationReactor(_dbObjectDeserializationReactor);
    }
}

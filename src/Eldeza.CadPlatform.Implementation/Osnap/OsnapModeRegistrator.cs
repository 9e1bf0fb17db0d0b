/*
 * Registers custom object-snap modes with the CAD snap manager and removes them again. Each
 * provider names an entity type, and that type's root registration supplies the descriptor. The
 * provider's mode is wrapped by the factory into an interop snap mode bound to the application
 * lifetime, then added to the manager and remembered. Deregistration removes exactly the
 * remembered modes, so it has to run on the instance that registered them.
 */
using Eldeza.CadPlatform.Implementation.CadObjectInheritors;
using Eldeza.CadPlatform.Osnap;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.CustomOsnapMode;

namespace Eldeza.CadPlatform.Implementation.Osnap;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class OsnapModeRegistrator : IOsnapModeRegistrator
{
    private readonly IReadOnlyCollection<IConcurrentCustomOsnapModeProvider> _osnapModeProviders;
    private readonly ILifetime _lifetime;
    private readonly IFactory<Eldeza.CadPlatform.Osnap.ICustomOsnapMode, Prisarix.CadInterop.CustomOsnapMode.ICustomOsnapMode> _cadCustomOsnapModeFactory;

    private readonly List<Prisarix.CadInterop.CustomOsnapMode.ICustomOsnapMode> _registeredOsnapModes =
        new List<Prisarix.CadInterop.CustomOsnapMode.ICustomOsnapMode>();

    public OsnapModeRegistrator(IReadOnlyCollection<IConcurrentCustomOsnapModeProvider> osnapModeProviders,
        ILifetime lifetime,
        IFactory<Eldeza.CadPlatform.Osnap.ICustomOsnapMode, Prisarix.CadInterop.CustomOsnapMode.ICustomOsnapMode> cadCustomOsnapModeFactory)
    {

        Guard.ThrowIf.Argument.IsNull(osnapModeProviders, "osnapModeProviders");
        Guard.ThrowIf.Argument.IsNull(lifetime, "lifetime");
        Guard.ThrowIf.Argument.IsNull(cadCustomOsnapModeFactory, "cadCustomOsnapModeFactory");

        _osnapModeProviders = osnapModeProviders;
        _lifetime = lifetime;
        _cadCustomOsnapModeFactory = cadCustomOsnapModeFactory;
    }


    public void RegisterOsnapModes(CustomOsnapManager osnapManager, CadRegistrationData registrationData)
    {
        Guard.ThrowIf.Argument.IsNull(registrationData, "registrationData");

        foreach (var osnapModeProvider in _osnapModeProviders)
        {
            var cadDbEntityType = osnapModeProvider.CadDbEntityType;

            // A provider whose entity type is not in the registration data stops registration.
            // Example: with providers for types A, B and C where only B is missing, A's mode is
            // added and recorded, the exception is thrown at B and C is never reached.
            // DeregisterOsnapModes then removes only A's mode.
            if (!registrationData.RegisteredEntities.TryGetValue(cadDbEntityType, out var rootRegistration))
            {
                throw new Exception(osnapModeProvider.OsnapMode.GetType().FullName + " is attached to class " +
                                    cadDbEntityType.FullName + ", which is not registered");
            }

            // Each provider gets its own wrapped mode, so two providers that point at the same
            // entity type add two modes for it.
            var cadCustomOsnapMode = _cadCustomOsnapModeFactory.Create(
                _lifetime, osnapModeProvider.OsnapMode);

            Guard.ThrowIf.Argument.IsNull(cadCustomOsnapMode, "cadCustomOsnapMode");

            osnapManager.AddCustomOsnapMode(
                rootRegistration.Descriptor, cadCustomOsnapMode);

            _registeredOsnapModes.Add(cadCustomOsnapMode);
        }
    }


    public void DeregisterOsnapModes(CustomOsnapManager osnapManager)
    {
        foreach (var registeredOsnapMode in _registeredOsnapModes)
        {
            osnapManager.RemoveCustomOsnapMode(registeredOsnapMode);
        }

        // Clearing makes a repeated DeregisterOsnapModes call do nothing.
        _registeredOsnapModes.Clear();
    }
}

/*
 * Registers custom osnap modes with a CustomOsnapManager using CadRegistrationData, and
 * deregisters them through the manager alone, without that data.
 */
using Prisarix.CadInterop.CustomOsnapMode;
using Eldeza.CadPlatform.Implementation.CadObjectInheritors;

namespace Eldeza.CadPlatform.Implementation.Osnap;

internal interface IOsnapModeRegistrator
{
    void RegisterOsnapModes(CustomOsnapManager osnapManager, CadRegistrationData registrationData);

    void DeregisterOsnapModes(CustomOsnapManager osnapManager);
}

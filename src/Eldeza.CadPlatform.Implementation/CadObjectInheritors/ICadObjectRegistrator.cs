using Prisarix.CadInterop.Objects.CustomObjects;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors;

/// <summary>
/// Registers object types from other assemblies; the returned data lists what was registered and
/// feeds menu and snap registration.
/// </summary>
internal interface ICadObjectRegistrator
{
    /// <summary> Регистрирует типы объектов в <see cref="CadDbObjectInheritorRegister"/> из других сборок </summary>
    /// <param name="objectInheritorRegister"> Регистратор типов объектов </param>
    /// <returns> Зарегистрированные типы в <paramref name="objectInheritorRegister"/></returns>
    CadRegistrationData RegisterTypes(CadDbObjectInheritorRegister objectInheritorRegister);
}

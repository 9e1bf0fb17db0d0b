namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

/// <summary>
/// A reactor manager of the reactors that follow the objects of every attached database.
/// </summary>
internal interface IConcurrentDatabaseScopedDbObjectReactorManager : IConcurrentCadDbObjectReactorManager
{
}

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

/// <summary>
/// A reactor manager of the reactors that follow the objects of attached documents' databases.
/// </summary>
internal interface IConcurrentDocumentScopedDbObjectReactorManager : IConcurrentCadDbObjectReactorManager
{
}

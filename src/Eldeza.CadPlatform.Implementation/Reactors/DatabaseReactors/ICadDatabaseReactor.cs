namespace Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors;

/// <summary>
/// The plug-in's database reactor that the host calls for each database of a project: it also
/// implements the host's database reactor contract and passes each event on to the plug-in's
/// database listeners.
/// </summary>
internal interface ICadDatabaseReactor : Prisarix.CadInterop.Reactors.DatabaseReactors.IDatabaseReactor
{
}

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Another repository's data provider handed to a new one as a template: its model is read in
/// before the new repository's own data.
/// </summary>
public interface IExternalRepositoryDataProvider
{
    /// <summary>
    /// The template's data provider.
    /// </summary>
    IRepositoryDataProvider DataProvider { get; }
}

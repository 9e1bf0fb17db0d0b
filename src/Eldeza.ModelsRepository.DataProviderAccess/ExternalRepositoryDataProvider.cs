using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Wraps a template data provider, so that a new provider's lifetime tells it apart from its own.
/// </summary>
public sealed class ExternalRepositoryDataProvider : IExternalRepositoryDataProvider
{
    public ExternalRepositoryDataProvider(IRepositoryDataProvider dataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dataProvider);

        DataProvider = dataProvider;
    }

    public IRepositoryDataProvider DataProvider { get; }
}

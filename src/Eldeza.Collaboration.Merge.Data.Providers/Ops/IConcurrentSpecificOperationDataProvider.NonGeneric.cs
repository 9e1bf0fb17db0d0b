namespace Eldeza.Collaboration.Merge.Data.Providers.Ops;

/// <summary>
/// Untyped face of a provider for one operation type, under which the container hands all of them
/// to the operation data provider.
/// </summary>
public interface IConcurrentSpecificOperationDataProvider
{
}

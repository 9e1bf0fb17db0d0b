namespace Eldeza.Import.Commands;

/// <summary>
/// Receives the progress of a product's export to IFC: the count of top-level instances at the
/// start, then each top-level instance's name once it is exported.
/// </summary>
public interface IIfcExportProgressReporter : IDisposable
{
    /// <summary>
    /// The export starts with the given count of top-level instances.
    /// </summary>
    void OnExportStarted(int totalTopLevelInstanceCount);

    /// <summary>
    /// The top-level instance of the given name is exported.
    /// </summary>
    void OnTopLevelInstanceProcessed(string instanceName);
}

namespace Eldeza.ImportToProject.Visualization.UserData;

/// <summary>
/// Identifies the stored exclusion set of one model.
/// </summary>
internal sealed class ExcludedObjectsToIfcExportKey
{
    /// <summary>
    /// A prefix combined with the model id keeps keys for different models apart.
    /// </summary>
    private const string Prefix = "ExcludedObjectsToIfcExport_";
    private readonly global::Eldeza.ModelsRepository.DataProvider.ModelId _modelId;

    public ExcludedObjectsToIfcExportKey(global::Eldeza.ModelsRepository.DataProvider.ModelId modelId)
    {
        _modelId = modelId;
    }
}

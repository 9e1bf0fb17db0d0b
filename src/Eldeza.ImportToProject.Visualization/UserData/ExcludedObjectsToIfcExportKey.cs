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

    /// <summary>
    /// The key's name in the user data: the prefix and the model's id.
    /// </summary>
    public override string ToString() => Prefix + _modelId;

    public ExcludedObjectsToIfcExportKey(global::Eldeza.ModelsRepository.DataProvider.ModelId modelId)
    {
        _modelId = modelId;
    }
}

namespace Eldeza.Projection
{
    /// <summary>
    /// Storage of the projections built for export
    /// </summary>
    public interface IConcurrentExportProjectionStorage : IConcurrentProjectionStorage;
}

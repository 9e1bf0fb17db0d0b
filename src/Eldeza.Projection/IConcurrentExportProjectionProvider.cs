namespace Eldeza.Projection
{
    /// <summary>
    /// Provider of the projections built for export
    /// </summary>
    public interface IConcurrentExportProjectionProvider : IConcurrentProjectionProvider;
}

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Provides a complete table block of reference for another table (like an enclosure register) and this block marker.
    /// </summary>
    public interface IConcurrentTableReferenceBlockProvider
    {
        /// <summary>
        /// Prepares the table of reference and its block marker in 2D or 3D.
        /// </summary>
        PlacedTableBlock PrepareBlock(Eldeza.CadViewEntities.CadController cadController, Eldeza.ModelsRepository.DataProvider.FamilyId tableReferenceId, Eldeza.ModelsRepository.DataProvider.ViewId sourceViewId);
    }
}

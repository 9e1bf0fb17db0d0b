namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Provides a complete table block for a documentation register.
    /// </summary>
    public interface IConcurrentDocumentationRegisterBlockProvider
    {
        /// <summary>
        /// Prepares a full table block with the table header, the table and the suited block marker.
        /// </summary>
        PlacedTableBlock PrepareBlock<TData> (Eldeza.CadViewEntities.CadController cadController, Eldeza.ModelsRepository.DataProvider.FamilyId registerId, TData register)
            where TData : class, Eldeza.ModelsRepository.DataCache.Documentation.IDocumentationRegisterData;
    }
}

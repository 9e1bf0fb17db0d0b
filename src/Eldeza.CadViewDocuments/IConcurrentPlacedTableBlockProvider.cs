namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Provides the complete table blocks placed on a drawing: tables of reference and documentation registers.
    /// </summary>
    public interface IConcurrentPlacedTableBlockProvider : IConcurrentTableReferenceBlockProvider, IConcurrentDocumentationRegisterBlockProvider
    {
    }
}

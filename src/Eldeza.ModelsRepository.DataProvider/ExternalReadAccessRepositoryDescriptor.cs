namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary>
    /// Represents read-only external repository of knowledge with access to public models only
    /// </summary>
    public sealed class ExternalReadAccessRepositoryDescriptor : IExternalRepositoryDescriptor
    {
    }
}

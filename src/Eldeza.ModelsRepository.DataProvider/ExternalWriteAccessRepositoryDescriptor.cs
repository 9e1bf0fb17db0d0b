namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary>
    /// Represents external repository of knowledge with write access to public models for current user
    /// </summary>
    public sealed class ExternalWriteAccessRepositoryDescriptor : IExternalRepositoryDescriptor
    {
    }
}

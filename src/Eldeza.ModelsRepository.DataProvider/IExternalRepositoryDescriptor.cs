namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary>
    /// Marks a descriptor of an external repository of knowledge: the kind of access a stored
    /// external repository is opened with.
    /// </summary>
    public interface IExternalRepositoryDescriptor
    {
    }
}

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    /// <summary>
    /// A product (model) with the property values of all its families; it has no parent.
    /// </summary>
    public interface IProductWithEveryFamily : IObjectWithEveryFamily
    {
    }
}

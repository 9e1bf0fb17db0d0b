using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Step run on a product instance just inserted by a command, after its placement is set, with the details the
/// insertion carried.
/// </summary>
public interface IInsertedProductInstanceModifier
{
    /// <summary>
    /// Modifies <paramref name="insertedInstance"/> of <paramref name="destinationProduct"/> by the insertion's
    /// <paramref name="details"/>.
    /// </summary>
    void Modify(IProduct destinationProduct, IProductInstance insertedInstance, InsertionDetails details);
}

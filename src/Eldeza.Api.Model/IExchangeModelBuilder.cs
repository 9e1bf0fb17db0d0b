using Eldeza.Api.Model.Graphic;
using Eldeza.Api.Model.Identifiers;
using Eldeza.Api.Model.Output;
using Eldeza.CommonValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model;

/// <summary>
/// Collects the products of one exchange model and builds it once: <see cref="Build"/> validates the
/// model and returns it with the diagnostics.
/// </summary>
public interface IExchangeModelBuilder
{
    /// <summary>
    /// Adds a new system product with the given name and highlight color.
    /// </summary>
    IExchangeSystem NewSystem(string name, Color color);

    /// <summary>
    /// Adds a new product.
    /// </summary>
    INewExchangeProduct NewProduct();

    /// <summary>
    /// Returns the reference to a product that already exists in the model, adding it on first use.
    /// </summary>
    IExistingExchangeProduct GetOrAddExistingProduct(EldezaModelId productId);

    /// <summary>
    /// Adds a new linear product of the given length and profile.
    /// </summary>
    IExchangeLinearProduct NewLinearProduct(Length length, LinearProfile profile);

    /// <summary>
    /// Adds mesh graphics to the model's products.
    /// </summary>
    IExchangeModelGraphicBuilder GraphicsBuilder { get; }

    /// <summary>
    /// Validates the collected model and returns it; the value is null when the build failed.
    /// </summary>
    OperationResult<IReadOnlyExchangeModel> Build();
}

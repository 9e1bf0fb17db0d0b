/*
 * Immutable product record holding an id, a name and a list of views. The constructor rejects a
 * null name and a views list that was never initialized.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

public sealed class ProgramProductData : IProgramProductData
{
    public ProgramProductData(
        ProductId productId, 
        string name, 
        ConstantList<IProgramViewData> views)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(views.IsValid);
        Guard.ThrowIf.Argument.IsNull(name);
        ProductId = productId;
        Name = name;
        Views = views;
    }

    public ProductId ProductId { get; }

    public string Name { get; }

    public ConstantList<IProgramViewData> Views { get; }
}

/*
 * Immutable record of one owner in an insertion target's chain, holding the owner's instance id,
 * name and placement matrix.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Import.Commands.IfcModelConstructions;

public sealed class IfcModelConstructionInsertionTargetOwner
{
    public IfcModelConstructionInsertionTargetOwner(ProductInstanceId constructionId, string name, TransformationMatrix placement)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));
        // Name and placement are checked only for null, so an empty name is accepted.
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));

        ConstructionId = constructionId;
        Name = name;
        Placement = placement;
    }

    public ProductInstanceId ConstructionId { get; }
    public string Name { get; }
    public TransformationMatrix Placement { get; }
}

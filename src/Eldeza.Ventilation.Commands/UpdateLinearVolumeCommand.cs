using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands.Resources;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Ventilation.Commands;

/// <summary>
/// Recomputes the linear volumes of the given products from their connection points.
/// </summary>
public sealed class UpdateLinearVolumeCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public UpdateLinearVolumeCommand(ConstantList<ModelId> productIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(productIds.IsValid, nameof(productIds));

        ProductIds = productIds;
    }

    public ConstantList<ModelId> ProductIds { get; }

    public string Name => Strings.UpdateLinearVolumeCommand;
}

using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers;

/// <summary>
/// The system an exported instance belongs to, by its current system selection.
/// </summary>
internal static class ProductInstanceSystemExtensions
{
    /// <summary>
    /// The id of the system product the instance selects; false when it selects none.
    /// </summary>
    public static bool TryGetSystemId(this IReadOnlyProductInstance productInstance, [MaybeNullWhen(false)] out InstanceId systemId)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);

        if (productInstance.TryGetPredefinedFacade<ICurrentSystemSelection>(out var selection) && !selection.SystemId.Equals(RepositoryObjectId.Empty))
        {
            systemId = new InstanceId(selection.SystemId);
            return true;
        }

        systemId = default;
        return false;
    }
}

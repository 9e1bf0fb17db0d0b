/*
 * Decides whether a view representation belongs to auxiliary graphics by checking the type of its
 * family.
 */
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Предоставляет способы определения объектов вспомогательной графики.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAuxiliaryGraphicsFilter : IConcurrentAuxiliaryGraphicsFilter
{
    /// <inheritdoc />
    public bool IsAuxiliaryGraphicsRepresentation(IViewRepresentation viewRepresentation)
    {
        Guard.ThrowIf.Argument.IsNull(viewRepresentation);

        // Any representation that is not a space-family one returns false. A space-family one
        // counts only when its family type is IAuxiliaryGraphics or is assignable to it.
        return
            viewRepresentation is ISpaceFamilyViewRepresentation spaceFamilyViewRepresentation &&
            typeof(IAuxiliaryGraphics).IsAssignableFrom(spaceFamilyViewRepresentation.GetFamilyType());
    }
}

/*
 * Exposes the project id field and its family description, and tests whether a product instance's
 * property for that field evaluates to a given project id.
 */
using Eldeza.Api.Model;
using Eldeza.Api.Model.Graphic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal static class ProjectAssignment
{
    public static FamilyFieldId FieldId { get; } = GraphicFamilies.ProjectGuid.ProjectId.ToFamilyFieldId();

    public static IExchangeFamilyDescription FamilyDescription { get; } = ((IExchangeFamilyDefinition)GraphicFamilies.ProjectGuid).Description;

    public static bool IsAssignedTo(IReadOnlyProductInstance instance, Guid projectId)
    {
        Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));

        IReadOnlyPropertyInstance? property = PropertyLookup.Find(instance, FieldId);
        // A missing property, or an evaluated value that is not an equal Guid, gives false.
        return property is not null && projectId.Equals(property.Evaluate().Value);
    }
}

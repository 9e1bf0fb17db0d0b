using Eldeza.CadViewEntities;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Reads the dragged grips of a <see cref="GripOffsetsProvider{T}"/>.
/// </summary>
internal static class GripOffsetsProviderExtensions
{
    /// <summary>
    /// The first dragged grip with its offset turned from world into model coordinates by
    /// <paramref name="worldToModelTransformation"/>; the provider must not be empty.
    /// </summary>
    public static InstanceGripOffset First<T>(this GripOffsetsProvider<T> gripOffsetsProvider, in TransformationMatrixStruct worldToModelTransformation)
        where T : ICustomGripData
    {
        Guard.ThrowIf.Precondition.Failed(!gripOffsetsProvider.IsEmpty(), "No grip is dragged.");

        var enumerator = gripOffsetsProvider.GetOffsets(in worldToModelTransformation).GetEnumerator();
        enumerator.MoveNext();
        return enumerator.Current;
    }
}

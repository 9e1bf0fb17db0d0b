using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Moves grips with the transformation of the object they belong to.
/// </summary>
internal static class InstanceGripExtensions
{
    /// <summary>
    /// The same grip (id, index, mode) at its location transformed.
    /// </summary>
    public static InstanceGrip Transform(this InstanceGrip grip, in TransformationMatrixStruct transformation)
    {
        Guard.ThrowIf.Argument.IsNull(grip);

        return new InstanceGrip(grip.Id, grip.Index, transformation.Transform(grip.Location), grip.Mode);
    }
}

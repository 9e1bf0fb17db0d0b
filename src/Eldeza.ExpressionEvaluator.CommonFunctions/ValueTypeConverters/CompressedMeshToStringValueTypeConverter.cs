/*
 * Builds a short text summary of a CompressedMesh by handing its face and vertex counts to the
 * Strings.MeshValue resource.
 */
using Eldeza.MeshCompression;
using Eldeza.Mesh.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class CompressedMeshToStringValueTypeConverter : ValueTypeConverter<CompressedMesh, string>
{
    public override string Convert(ExpressionEvaluationContext context, CompressedMesh from)
    {
        Guard.ThrowIf.Argument.IsNull( from, nameof( from ) );

        // Faces is counted as three entries per face, so 36 entries give 12 faces; integer
        // division drops any remainder.
        int facesCount = from.Mesh.Faces.Count / 3;
        int vertexCount = from.Mesh.Vertices.Count;

        string description = Strings.MeshValue( facesCount, vertexCount );

        return description;
    }
}

using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

using Eldeza.MeshDecimation;

namespace Eldeza.Projection
{
    /// <summary>
    /// 2D vector projections with mesh decimation precision value
    /// </summary>
    [StructShouldBeCheckedBeforeUse(nameof(IsValid))]
    public readonly record struct ProjectionWithPrecision(
        ConstantDictionary<TransformedMesh, ConstantList<Polyline3D>> Projection,
        PrecisionRange Precision)
    {
        /// <summary>
        /// <see langword="true"/> if struct is initialized by Empty or its fields is not <see langword="null"/> 
        /// </summary>
        public bool IsValid => Projection.IsValid;

        /// <summary>
        /// Empty 2D vector projection
        /// </summary>
        public static readonly ProjectionWithPrecision Empty =
            new(ConstantDictionary<TransformedMesh, ConstantList<Polyline3D>>.Empty, PrecisionRange.MinRange);
    }
}

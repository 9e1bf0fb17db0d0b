/*
 * Parameters for building a projection: its transformation matrix and zoom extents.
 */
using Eldeza.CommonValueObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands;

internal sealed record BuildProjectionParameters(ProjectionTransformationMatrix TransformationMatrix, DbExtents ZoomExtents);

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Обрезает графику по объёму окна просмотра: оставляет только те меши,
/// bounding box которых после перехода в видовые координаты (eye) попадает в объём окна просмотра.
/// Объём окна просмотра — плоский блок: по XY — расположение <see cref="ViewportCullingParameters.LowerLeftDcCorner"/>,
/// <c>UpperRightDcCorner</c>, по высоте (Z) — весь диапазон: обрезка делается только по XY.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentShellEntitiesViewportClipper : IConcurrentShellEntitiesViewportClipper
{
    /// <inheritdoc />
    public ProjectionGraphicParts Clip(ProjectionGraphicParts graphicParts, ViewportCullingParameters cullingParameters, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(graphicParts, nameof(graphicParts));
        
        // Built once per call and reused for every mesh.
        var viewportBox = BuildDcBox(in cullingParameters);
        var clippedInstances = ConstantList.CreateBuilder<ShellEntitiesInfo>(graphicParts.Meshes.Count);
        int totalMeshCount   = 0;

        foreach (var instance in graphicParts.Meshes)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var clippedMeshList = new List<TransformedMesh>(instance.Meshes.Count);
            foreach (var transformedMesh in instance.Meshes)
                if (IsMeshInsideDcBox(transformedMesh, cullingParameters.WorldToEye, in viewportBox))
                    clippedMeshList.Add(transformedMesh);

            // Instances with no mesh in the viewport are dropped entirely, so the result holds
            // only instances with at least one mesh.
            if (clippedMeshList.Count > 0)
            {
                clippedInstances.Add(instance with {Meshes = clippedMeshList});
                // Counts meshes kept after clipping; callers compare it with the count before
                // clipping.
                totalMeshCount += clippedMeshList.Count;
            }
        }

        return new ProjectionGraphicParts(clippedInstances.MoveToConstant(), totalMeshCount);
    }

    /// <summary>
    /// Строит объём окна просмотра в ДСК: плоский блок во всём диапазоне высот,
    /// по XY — расположение <see cref="ViewportCullingParameters.LowerLeftDcCorner"/>, <see cref="ViewportCullingParameters.UpperRightDcCorner"/>.
    /// </summary>
    /// <param name="cullingParameters">Параметры отсечения окна просмотра</param>
    /// <returns>Плоский блок окна просмотра в ДСК</returns>
    private static BoundingBox3D BuildDcBox(in ViewportCullingParameters cullingParameters)
    {
        // Z spans the whole Meter range so that only XY decides whether a mesh is inside.
        var minDc = new Position3D(cullingParameters.LowerLeftDcCorner.X, cullingParameters.LowerLeftDcCorner.Y,
            Meter.MinValue);
        var maxDc = new Position3D(cullingParameters.UpperRightDcCorner.X, cullingParameters.UpperRightDcCorner.Y,
            Meter.MaxValue);
        
        // Argument order is max then min as the BoundingBox3D constructor here is called.
        return new BoundingBox3D(in maxDc, in minDc);
    }

    /// <summary>
    /// Проверяет, лежит ли меш по XY в пределах окна просмотра, приведя его bounding box к видовым координатам.
    /// </summary>
    /// <param name="mesh">Меш с матрицей преобразования</param>
    /// <param name="worldToEye">Матрица преобразования из мировых координат в видовые</param>
    /// <param name="viewportDcBox">Объём окна просмотра в ДСК</param>
    /// <returns>Признак того, что меш попадает в объём окна просмотра</returns>
    private static bool IsMeshInsideDcBox(
        TransformedMesh mesh,
        TransformationMatrix worldToEye,
        in BoundingBox3D viewportDcBox)
    {
        var worldBounding = BoundingBox3D.Create(mesh.Vertices);
        // A mesh without vertices gives no box and is treated as outside.
        if (worldBounding.IsNone())
            return false;

        // The box is transformed twice: by the mesh's own matrix, then into eye coordinates.
        var localBounding = worldBounding.TransformBy(mesh.TransformationMatrix);
        var eyeBounding = localBounding.TransformBy(worldToEye);
        
        // Inside means the distance to the viewport box is zero within Distance.Epsilon, so a box
        // touching the edge counts as inside.
        return eyeBounding.DistanceTo(viewportDcBox).Equals(Distance.Zero, Distance.Epsilon);
    }
}

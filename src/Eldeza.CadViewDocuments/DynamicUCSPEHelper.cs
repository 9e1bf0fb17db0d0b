using System.Collections.Generic;
using Eldeza.Common.Geometry.Extensions;
using Eldeza.MeshGeometry;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Вспомогательные методы для создания представления одиночных ЭК
    /// </summary>
    public static class DynamicUCSPEHelper
    {
        /// <summary>
        /// Ищет ближайшую к плоскости, образованной центром COP и направлением вида, грань элемента конструкции.
        /// Если грань найдена, то в выходные параметры записывается новая плоскость,
        /// а также точки и грани, описывающие грань.
        /// </summary>
        /// <param name="meshVertices">Вершины элемента конструкции</param>
        /// <param name="meshIndices">Индексы вершин элемента конструкции</param>
        /// <param name="viewPlane">Плоскость вида</param>
        /// <param name="plane">Плоскость грани</param>
        /// <param name="planeVertices">Вершины грани</param>
        /// <param name="planeIndices">Индексы вершин грани</param>
        /// <param name="distToPlane">Расст от начала вида до грани</param>
        /// <returns>true, если грань найдена</returns>
        public static bool FindNearestPlane(
            IReadOnlyList<Position3D> meshVertices,
            IReadOnlyList<int> meshIndices,
            Plane3D viewPlane,
            ref Plane3D plane, ref Position3D[] planeVertices, ref int[] planeIndices, ref Meter distToPlane)
        {
            // ref parameters carry the best result so far: pass distToPlane large at first, since
            // only hits closer than its current value are accepted. Example: with distToPlane at
            // 10 m, a hit at 4 m replaces it, and a later hit at 6 m is ignored.
            Guard.ThrowIf.Argument.IsNull(meshVertices);
            Guard.ThrowIf.Argument.IsNull(meshIndices);
            Guard.ThrowIf.Argument.IsNull(viewPlane);
            Guard.ThrowIf.Argument.IsNull(planeVertices);
            Guard.ThrowIf.Argument.IsNull(planeIndices);

            bool foundPlane = false;

            var ray = new Ray(viewPlane.Origin, viewPlane.Normal);

            // Перебираем все треугольники
            for (int t = 0; t < meshIndices.Count; t += 3)
            {
                Position3D v0 = meshVertices[meshIndices[t]];
                Position3D v1 = meshVertices[meshIndices[t + 1]];
                Position3D v2 = meshVertices[meshIndices[t + 2]];

                // The vertices are passed in reverse order, which decides which way the candidate
                // normal points; triangles that form no plane are skipped.
                if (Plane3D.TryCreate(v2, v1, v0, out var planeCandidate))
                {
                    // Определяем, пересекает ли луч вдоль направления вида данный треугольник
                    if (planeCandidate.Raycast(ray, out var tDist))
                    {
                        // tDist is negated, so only hits where tDist is negative give a positive
                        // dist and pass the check below.
                        var dist = -tDist; // Проецируем расстояние точки до плоскости на плоскость вида

                        if (distToPlane.GreaterThan(dist, Meter.Zero))
                        {
                            Position3D intPoint = ray.GetPoint(tDist);

                            // Проверяем, где находится точка пересечения: внутри или нет
                            if (TriangleHelper.PointInTriangle(intPoint, v0, v1, v2))
                            {
                                // 1. Обновление расстояния
                                distToPlane = dist;

                                // 2. Обновление плоскости
                                plane = new Plane3D(v0, planeCandidate.Normal);

                                // 3. Обновление точек и индексов
                                planeVertices = new [] {v0, v1, v2};
                                planeIndices = new []{3, 0, 1, 2}; // Чтобы не дёргалась камера, последовательность индексов всегда должна быть одинаковой. Поэтому берём только один треугольник (на тот случай, если для грани используется больше одного треугольника)

                                foundPlane = true;
                            }
                        }
                    }
                }
            }

            return foundPlane;
        }
    }
}

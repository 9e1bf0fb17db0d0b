using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Размещение в пространстве модели: начало локальной системы координат (перенос) и её оси X, Y и Z.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class TransformationMatrix
{
    public TransformationMatrix(in Position3D translation, in Vector3 xAxis, in Vector3 yAxis, in Vector3 zAxis)
    {
        Translation = translation;
        XAxis = xAxis;
        YAxis = yAxis;
        ZAxis = zAxis;
    }

    public Position3D Translation { get; }

    public Vector3 XAxis { get; }

    public Vector3 YAxis { get; }

    public Vector3 ZAxis { get; }
}

using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Направление в пространстве модели: три безразмерные составляющие.
/// </summary>
[PublicAPI]
[Serializable]
public readonly record struct Vector3(double X, double Y, double Z);

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

#pragma warning disable IDE0011 // Add braces - False positive.

/// <summary>
/// Дополнительные параметры перемещаемого объекта.
/// </summary>
public sealed record MovedObjectAdditionalParameters
{
    /// <summary>
    /// Создание экземпляра описания дополнительных параметров перемещаемого объекта.
    /// </summary>
    public MovedObjectAdditionalParameters(TransformationMatrix InitialOwnerMatrix)
    {
        // The property shares the parameter's name, so this. is required. As a record, two
        // instances are equal when their matrices are equal.
        this.InitialOwnerMatrix = InitialOwnerMatrix;
    }

    /// <summary>
    /// Начальная матрица преобразования владельца.
    /// </summary>
    public TransformationMatrix InitialOwnerMatrix { get; init; }

    /// <summary>
    /// Деконструкция дополнительных параметров перемещаемого объекта.
    /// </summary>
    public void Deconstruct(out TransformationMatrix InitialOwnerMatrix)
    {
        // Allows positional deconstruction into the initial owner matrix.
        InitialOwnerMatrix = this.InitialOwnerMatrix;
    }

    /// <summary>
    /// Пустые дополнительные параметры перемещения объекта.
    /// </summary>
    public static readonly MovedObjectAdditionalParameters Empty = new(TransformationMatrix.Identity);
}

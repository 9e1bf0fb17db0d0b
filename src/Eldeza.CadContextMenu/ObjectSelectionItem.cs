namespace Eldeza.CadContextMenu;

using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

/// <summary>
/// The default value of this struct leaves CadDbObject null and bypasses both constructor checks.
/// </summary>
public readonly struct ObjectSelectionItem
{
    /// <param name="cadDbObject">Открытый объект.</param>
    /// <param name="subentityPaths">Пути к подобъекта (например, грани тела).</param>
    public ObjectSelectionItem(
        ICadDbObject                      cadDbObject,
        ConstantList<FullSubentityPath>   subentityPaths)
    {
        Guard.ThrowIf.Argument.IsNull(cadDbObject);
        // An uninitialized ConstantList is rejected, while an empty one is accepted and means the
        // whole object is selected.
        Guard.ThrowIf.Argument.IsStructNotInitialized(subentityPaths.IsValid, nameof(subentityPaths));

        CadDbObject    = cadDbObject;
        SubentityPaths = subentityPaths;
    }

    /// <param name="cadDbObject">Открытый объект.</param>
    public ObjectSelectionItem(ICadDbObject cadDbObject)
    {
        Guard.ThrowIf.Argument.IsNull(cadDbObject);

        CadDbObject    = cadDbObject;
        // Without subentity paths the selection stands for the whole object, so an empty list is
        // stored rather than an uninitialized one.
        SubentityPaths = ConstantList<FullSubentityPath>.Empty;
    }

    /// <summary>
    /// Открытый объект.
    /// </summary>
    public ICadDbObject CadDbObject { get; }

    /// <summary>
    /// Пути к подобъекта (например, грани тела).
    /// </summary>
    public ConstantList<FullSubentityPath> SubentityPaths { get; }
}

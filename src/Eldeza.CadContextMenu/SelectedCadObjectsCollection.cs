/*
 * Holds a list of selection items and exposes only the main object of each, leaving their
 * subentity paths aside.
 */
namespace Eldeza.CadContextMenu;

using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;

public readonly struct SelectedCadObjectsCollection
{
    /// <summary>
    /// CadDbObjects projects this list lazily: each enumeration walks it again and yields one
    /// object per item, in order, with duplicates kept.
    /// </summary>
    private readonly ConstantList<ObjectSelectionItem> _objectSelectionItems;

    /// <param name="objectSelectionItems">Выбранные объекты.</param>
    public SelectedCadObjectsCollection(ConstantList<ObjectSelectionItem> objectSelectionItems)
    {
        // An uninitialized default list, whose IsValid is false, is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid, nameof(objectSelectionItems));

        _objectSelectionItems = objectSelectionItems;
    }

    /// <summary>
    /// Итерация по всем выбранным объектам, исключая выбранные субобъекты (например грани).
    /// </summary>
    public IEnumerable<ICadDbObject> CadDbObjects =>
        from selectionItem in _objectSelectionItems.AsEnumerable()
        select selectionItem.CadDbObject;
}

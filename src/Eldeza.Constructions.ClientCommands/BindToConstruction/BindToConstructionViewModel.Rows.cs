using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// The object rows of the Bind to construction dialog box and the objects the chosen construction changes.
/// </summary>
public sealed partial class BindToConstructionViewModel
{
  /// <summary>
  /// The rows of the selected objects, in list order.
  /// </summary>
  public IReadOnlyList<ObjectStateRow> Objects => _rows.AsReadOnly();

  /// <summary>
  /// The ids of the objects that binding to <paramref name="construction"/> binds: the suitable
  /// ones not already on it.
  /// </summary>
  public ConstantSet<ProductInstanceId> SelectObjectIdsToChange(SelectableConstructionNode construction)
  {
    Guard.ThrowIf.Argument.IsNull(construction);

    ConstantSet<ProductInstanceId>.Builder ids = ConstantSet.CreateBuilder<ProductInstanceId>(_suitableObjectsCount);
    foreach (ObjectStateRow row in _rows)
    {
      if (row.IsSuitable && !row.HasCurrentConstruction(construction.Id))
      {
        ids.Add(row.Id);
      }
    }
    return ids.MoveToConstant();
  }

  /// <summary>
  /// A new selection in the tree moves the rows' outcomes and the dialog's confirmation state.
  /// </summary>
  private void OnTreeChanged(object? sender, PropertyChangedEventArgs e)
  {
    if (e.PropertyName != nameof(SelectableConstructionTree.SelectedNode))
    {
      return;
    }
    foreach (ObjectStateRow row in _rows)
    {
      row.ShowSelectedConstruction(_tree.SelectedNode);
    }
    OnPropertyChanged(nameof(SelectedConstruction));
    OnPropertyChanged(nameof(SelectedConstructionCaption));
    OnPropertyChanged(nameof(CanAccept));
  }
}

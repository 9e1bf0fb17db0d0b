using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// Provides logic for the Bind to construction dialog box.
/// </summary>
public sealed partial class BindToConstructionViewModel :
  INotifyPropertyChanged
{
  private readonly int _suitableObjectsCount;
  private readonly SelectableConstructionTree _tree;
  private readonly ConstantList<ObjectStateRow> _rows;

  /// <summary>
  /// A new instance of BindToConstructionViewModel.
  /// </summary>
  public BindToConstructionViewModel(
    ConstructionTreeNodeInfo rootConstruction,
    ConstantList<ObjectConstructionState> objectStates)
  {
    Guard.ThrowIf.Argument.IsNull(rootConstruction);
    // Rejects a default-constructed list, whose Count and enumeration could not be used.
    Guard.ThrowIf.Argument.IsStructNotInitialized(objectStates.IsValid);
    
    _tree = new SelectableConstructionTree(rootConstruction);
    
    ConstantList<ObjectStateRow>.Builder rows =
      ConstantList.CreateBuilder<ObjectStateRow>(objectStates.Count);
    foreach (ObjectConstructionState state in objectStates)
    {
      ObjectStateRow row = ObjectStateRow.Of(
        state,
        _tree);
      rows.Add(row);
      if (row.IsSuitable)
      {
        // Counted while building the rows so HasSuitableObjects and CanAccept need no rescan.
        ++_suitableObjectsCount;
      }
    }
    // Suitable rows come first, then found ones, then the rest, each group ordered by display
    // name.
    rows.Sort(Comparer<ObjectStateRow>.Create(
      (left, right) => CompareInListOrder(left, right)));
    _rows = rows.MoveToConstant();

    // Subscribed before the initial selection so selecting the root already raises tree change
    // notifications.
    _tree.PropertyChanged += OnTreeChanged;
    // Assumes the tree always has at least one root; an empty Roots throws here.
    SelectableConstructionNode rootNode = _tree.Roots[0];
    // Начальный выбор — конструкция без дочерних, чтобы не было неясно, в какую вложенную
    // конструкцию трогать объект
    if (rootNode.Children.Count == 0)
      rootNode.IsSelected = true;
  }

  /// <inheritdoc/>
  public event PropertyChangedEventHandler? PropertyChanged;

  /// <summary>
  /// Gets a value indicating whether objects that can be touched were found.
  /// </summary>
  public bool HasSuitableObjects => _suitableObjectsCount > 0;

  /// <summary>
  /// The hierarchical list of nodes in the tree with roots.
  /// </summary>
  public IReadOnlyList<SelectableConstructionNode> Tree => _tree.Roots;

  /// <summary>
  /// Gets the selected node of the tree.
  /// </summary>
  public SelectableConstructionNode? SelectedConstruction => _tree.SelectedNode;

  /// <summary>
  /// Gets the caption of the selected tree node.
  /// </summary>
  public string SelectedConstructionCaption
  {
    get
    {
      SelectableConstructionNode? nullableNode = SelectedConstruction;
      if (nullableNode == null)
      {
        return string.Empty;
      }
      return _tree.GetCaption(nullableNode);
    }
  }

  /// <summary>
  /// Gets a value indicating whether confirmation is allowed.
  /// </summary>
  public bool CanAccept => HasSuitableObjects && SelectedConstruction != null;

  private static int CompareInListOrder(ObjectStateRow left, ObjectStateRow right)
  {
    if (left.IsSuitable != right.IsSuitable)
    {
      return left.IsSuitable ? -1 : 1;
    }
    if (left.IsFound != right.IsFound)
    {
      return left.IsFound ? -1 : 1;
    }
    return DisplayNameComparer.Instance.Compare(left.Name, right.Name);
  }

  private static void AddSummaryPart(
    List<BindSummaryPartViewModel> parts,
    BindOutcome outcome,
    string format,
    int objectsCount)
  {
    // Zero counts add no part, so the summary lists only outcomes that actually happened.
    if (objectsCount == 0)
    {
      return;
    }
    string objectsCounted = StringsCountedNouns.Format(objectsCount, "ObjectsCounted");
    parts.Add(new BindSummaryPartViewModel(outcome, string.Format(format, objectsCounted)));
  }

  private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
  {
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }
}

/*
 * A node of the bind window's construction tree: a fixed id, name and child list, plus two flags
 * the view can change, expansion and selection. Each flag raises PropertyChanged only when its
 * value actually changes, and the owning tree subscribes to that event to track the selection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Guard;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// Построение сборки, показываемое в окне привязки, и текущий выбор в нём.
/// </summary>
public sealed class SelectableConstructionNode : INotifyPropertyChanged
{
	private bool _isSelected;
	/// <summary>
	/// Nodes start expanded, so the whole tree is open when first shown.
	/// </summary>
	private bool _isExpanded = true;

	public SelectableConstructionNode(
		ProductInstanceId id,
		string name,
		IReadOnlyList<SelectableConstructionNode> children)
	{
		ThrowIf.Argument.IsNull(name);
		ThrowIf.Argument.IsNull(children);

		Id = id;
		Name = name;
		Children = children;
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public ProductInstanceId Id { get; }

	public string Name { get; }

	public IReadOnlyList<SelectableConstructionNode> Children { get; }

	/// <summary>
	/// Раскрыта ли сборка в дереве; управляется деревом, его сворачивание не сбрасывает выбор.
	/// </summary>
	public bool IsExpanded
	{
		get => _isExpanded;
		set
		{
			if (_isExpanded == value)
			{
				return;
			}

			_isExpanded = value;
			OnPropertyChanged();
		}
	}

	public bool IsSelected
	{
		get => _isSelected;
		set
		{
			if (_isSelected == value)
			{
				return;
			}

			_isSelected = value;
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// CallerMemberName fills in the property's name, which the tree compares against
	/// nameof(IsSelected).
	/// </summary>
	private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

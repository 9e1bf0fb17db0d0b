using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.WPF.Controls;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using System;
using System.Windows.Input;
using Eldeza.Windows.Input;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

/// <summary>
/// Модель представления зависимости маски импорта данных из IFC.
/// </summary>
internal sealed class IfcImportMaskDependencyViewModel : IDoubleClickCommandProvider
{
	private readonly IfcMappingImportMaskDependency _dependency;

	public IfcImportMaskDependencyViewModel(
		IfcMappingImportMaskDependency dependency,
		IfcMappingEldezaPropertyTypeInfo propertyType,
		Action<IfcMaskDependencySubstring> insert)
	{
		Guard.ThrowIf.Argument.IsNull(dependency);
		Guard.ThrowIf.Argument.IsNull(propertyType);
		Guard.ThrowIf.Argument.IsNull(insert);
		_dependency = dependency;
		PropertyType = propertyType;
		// CanExecute always returns true; each run creates a new substring from the same stored
		// dependency.
		InsertCommand = new RelayCommand(_ => true, _ => insert(new IfcMaskDependencySubstring(IfcImportMaskDependency.Create(_dependency))));
	}

	/// <summary>
	/// Имя набора свойств.
	/// </summary>
	public string IfcPropertySetName
	{
		get { return _dependency.IfcPropertySetName; }
	}

	/// <summary>
	/// Имя свойства.
	/// </summary>
	public string IfcPropertyName
	{
		get { return _dependency.IfcPropertyName; }
	}

	/// <summary>
	/// Тип свойства.
	/// </summary>
	public IfcMappingEldezaPropertyTypeInfo PropertyType { get; }

	/// <summary>
	/// Команда модификации текста выражения маски в соответствии с текущей зависимостью.
	/// </summary>
	public ICommand InsertCommand { get; }

	/// <inheritdoc/>
	public ICommand DoubleClickCommand => InsertCommand;
}

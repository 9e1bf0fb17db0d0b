/*
 * Shows the export mask's dependency in the editor, using display names from the descriptor's
 * context and source type. It also supplies a command that inserts a reference to that dependency
 * into the mask text.
 */
using System;
using System.Windows.Input;
using Eldeza.WPF.Controls;
using Eldeza.Windows.Input;
using Prisarix.Common.Guard;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
internal sealed class IfcExportMaskDependencyViewModel : IDoubleClickCommandProvider {
	public string OptionName { get; }

	public string PropertyName { get; }

	public string SourceTypeName { get; }

	public ICommand InsertCommand { get; }

	public ICommand DoubleClickCommand {
		get {
			return InsertCommand;
		}
	}

	public IfcExportMaskDependencyViewModel(IfcExportMaskEditorDescriptor descriptor, Action<IfcMaskDependencySubstring> insert) {
		descriptor.ThrowIfNull("descriptor");
		insert.ThrowIfNull("insert");
		IfcExportMaskEditorContext context = descriptor.Context;
		IfcExportMaskDependency dependency = IfcExportMaskDependency.Create(context);
		OptionName = context.FamilyName;
		PropertyName = context.PropertyName;
		// A source type missing from the schema shows as an empty name rather than null.
		SourceTypeName = descriptor.SourceType?.LocalizedName ?? string.Empty;
		// Always enabled; the dependency is built once above, and each run passes a new substring
		// wrapping it to the insert callback, which DoubleClickCommand also triggers.
		InsertCommand = new RelayCommand((object _) => true, delegate {
			insert(new IfcMaskDependencySubstring(dependency));
		});
	}
}

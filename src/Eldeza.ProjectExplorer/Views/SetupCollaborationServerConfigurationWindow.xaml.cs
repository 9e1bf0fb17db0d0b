using System.Diagnostics.CodeAnalysis;
using System;
using Prisarix.Common.Guard;
using Eldeza.ProjectExplorer.ViewModels;

namespace Eldeza.ProjectExplorer.Views;

/// <summary>
/// Окно-диалог задания настроек соединения с сервером совместной работы.
/// </summary>
[SuppressMessage("Maintainability", "CA1506")]
public sealed partial class SetupCollaborationServerConfigurationWindow
{
	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="SetupCollaborationServerConfigurationWindow"/>.
	/// </summary>
	/// <param name="viewModel">Модель представления окна задания настроек соединения с сервером совместной работы.</param>
	/// <exception cref="ArgumentNullException">
	/// Параметр <paramref name="viewModel"/> содержит пустую ссылку.
	/// </exception>
	public SetupCollaborationServerConfigurationWindow(ICollaborationServerSettingsViewModel viewModel)
	{
		Guard.ThrowIf.Argument.IsNull(viewModel);

		// DataContext is set before InitializeComponent so the window's bindings to the server
		// settings resolve on creation.
		DataContext = viewModel;
		InitializeComponent();
	}
}

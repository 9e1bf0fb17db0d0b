using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Модель представления ввода кода и наименования данных.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentCodeAndTitleInputViewModel : IConcurrentCodeAndTitleInputViewModel, INotifyPropertyChanged
{
	private string _code = string.Empty;
	private string _title = string.Empty;

	/// <summary>
	/// Данное событие происходит при изменении значения свойства любого компонента пользовательского интерфейса.
	/// </summary>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// Возвращает или задает код.
	/// </summary>
	/// <exception cref="ArgumentNullException">Присваиваемое значение содержит пустую ссылку.</exception>
	public string Code
	{
		get => _code;
		set
		{
			// Null is rejected, so Code and Title are never null. The dialog returns them directly
			// as its outputs.
			Guard.ThrowIf.Argument.IsNull(value);

			_code = value;
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Возвращает или задает наименование.
	/// </summary>
	/// <exception cref="ArgumentNullException">Присваиваемое значение содержит пустую ссылку.</exception>
	public string Title
	{
		get => _title;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			_title = value;
			OnPropertyChanged();
		}
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

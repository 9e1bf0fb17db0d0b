using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ProjectExplorer.Views;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Диалог ввода кода и наименования.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CodeAndTitleInputDialog : ICodeAndTitleInputDialog
{
	#region Private Fields

	private readonly ILifetime _lifetime;
	private readonly IModalWindowService _modalWindowService;
	private readonly IFactory<IConcurrentCodeAndTitleInputViewModel> _codeAndTitleInputViewModelFactory;

	#endregion

	#region Constructors

	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="CodeAndTitleInputDialog"/>.
	/// </summary>
	/// <param name="lifetime">Коллектор компонентов микроконтейнера IoC.</param>
	/// <param name="modalWindowService">Сервис диалоговых окон.</param>
	/// <param name="codeAndTitleInputViewModelFactory">Фабрика модели представления ввода кода и наименования.</param>
	/// <exception cref="ArgumentNullException">
	/// Параметр <paramref name="lifetime"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="modalWindowService"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="codeAndTitleInputViewModelFactory"/> содержит пустую ссылку.
	/// </exception>
	public CodeAndTitleInputDialog(ILifetime lifetime, IModalWindowService modalWindowService,
		IFactory<IConcurrentCodeAndTitleInputViewModel> codeAndTitleInputViewModelFactory)
	{
		Guard.ThrowIf.Argument.IsNull(lifetime);
		Guard.ThrowIf.Argument.IsNull(modalWindowService);
		Guard.ThrowIf.Argument.IsNull(codeAndTitleInputViewModelFactory);

		_lifetime = lifetime;
		_modalWindowService = modalWindowService;
		_codeAndTitleInputViewModelFactory = codeAndTitleInputViewModelFactory;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Получить код и наименование.
	/// </summary>
	/// <param name="windowTitle">Заголовок диалога.</param>
	/// <param name="codeLabel">Текст поясняющий назначение поля ввода кода.</param>
	/// <param name="codeWatermark">Текст-подсказка в поле ввода кода.</param>
	/// <param name="titleLabel">Текст поясняющий назначение поля ввода наименования.</param>
	/// <param name="titleWatermark">Текст-подсказка в поле ввода наименования.</param>
	/// <param name="code">Код.</param>
	/// <param name="title">Наименование.</param>
	/// <returns>
	/// <see langword="true" />, если код и наименование определены, иначе <see langword="false" />.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// Параметр <paramref name="windowTitle"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="codeLabel"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="codeWatermark"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="titleLabel"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="titleWatermark"/> содержит пустую ссылку.
	/// </exception>
	public bool TryGetCodeAndTitle(string windowTitle, string codeLabel, string codeWatermark,
		string titleLabel, string titleWatermark, out string code, out string title)
	{
		Guard.ThrowIf.Argument.IsNull(windowTitle);
		Guard.ThrowIf.Argument.IsNull(codeLabel);
		Guard.ThrowIf.Argument.IsNull(codeWatermark);
		Guard.ThrowIf.Argument.IsNull(titleLabel);
		Guard.ThrowIf.Argument.IsNull(titleWatermark);

		// Each call gets its own child lifetime, so the view model created here is released when
		// the dialog method returns.
		using var lifetime = _lifetime.CreateLifetime();
		IConcurrentCodeAndTitleInputViewModel codeAndTitleInputViewModel = _codeAndTitleInputViewModelFactory.Create(lifetime);

		// The window is built from the caller's labels and watermarks and shares the view model
		// read below.
		var window = new CodeAndTitleInputWindow(windowTitle, codeLabel, codeWatermark,
			titleLabel, titleWatermark, codeAndTitleInputViewModel);
		// Only an explicit true dialog result counts as acceptance. False and null both take the
		// empty-result path.
		if (_modalWindowService.ShowDialogOnOwner(window) == true)
		{
			// Code and title are read before the lifetime is disposed at the end of the method.
			code = codeAndTitleInputViewModel.Code;
			title = codeAndTitleInputViewModel.Title;
			return true;
		}

		// On cancel both outputs are empty strings, never null.
		code = string.Empty;
		title = string.Empty;
		return false;
	}

	#endregion
}

/*
 * Stack-only facade for interactive input from the CAD user: points, angles, keywords, text,
 * distances, integers and reals, plus printing to the command line. Each method checks its prompt
 * and other reference arguments for null. It then forwards the call, together with the host input
 * manager held in the struct, to the delegate, which does the prompting. Values come back through
 * out parameters, and the bool or KeyWordStatus return carries the outcome.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadPlatform.Services
{
	/// <summary>
	/// A readonly ref struct cannot be boxed, stored in a class field or kept across an await, so
	/// create it where input is requested.
	/// </summary>
	public readonly ref struct InputManager
	{
		private readonly Prisarix.CadInterop.Services.InputManager _inputManager;
		private readonly IInputManagerDelegate _inputManagerDelegate;

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для конструирования.")]
		public InputManager(Prisarix.CadInterop.Services.InputManager inputManager,
			IInputManagerDelegate inputManagerDelegate)
		{
			// Only the delegate is checked; the host input manager is kept as passed in.
			Guard.ThrowIf.Argument.IsNull(inputManagerDelegate, nameof(inputManagerDelegate));
			_inputManager = inputManager;
			_inputManagerDelegate = inputManagerDelegate;
		}

		/// <summary>
		/// Overload with a start point. Scale and startPoint are passed to the delegate unchanged,
		/// and the chosen point plus MonitorData come back through the out parameters.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод позволяет ввести координаты. Ограничение - использовать этот метод " +
			"нельзя внутри другой команды, например внутри " +
			"метода IJob.Run при выполнении STL команды в плагане.")]
		public bool TryGetPoint(CadDocumentCookie documentCookie, double scale, Position3D startPoint, string prompt,
			out Position3D point, out MonitorData resultMonitorData)
		{
			// scale and startPoint are not validated here, so any value, zero or negative
			// included, reaches the delegate as is.
			Guard.ThrowIf.Argument.IsNull(documentCookie, nameof(documentCookie));
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));

			return _inputManagerDelegate.TryGetPoint(_inputManager, documentCookie, scale, startPoint, prompt, out point,
				out resultMonitorData);
		}

		/// <summary>
		/// Same as the overload above but without a start point.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод позволяет ввести координаты. Ограничение - использовать этот метод " +
			"нельзя внутри другой команды, например внутри " +
			"метода IJob.Run при выполнении STL команды в плагане.")]
		public bool TryGetPoint(CadDocumentCookie documentCookie, double scale, string prompt, out Position3D point,
			out MonitorData resultMonitorData)
		{
			Guard.ThrowIf.Argument.IsNull(documentCookie, nameof(documentCookie));
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));

			return _inputManagerDelegate.TryGetPoint(_inputManager, documentCookie, scale, prompt, out point,
				out resultMonitorData);
		}

		/// <summary>
		/// Angle input relative to a start point and scaled, as opposed to the prompt-only overload
		/// below.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод позволяет ввести угол. Ограничение - использовать этот метод " +
			"нельзя внутри другой команды, например внутри " +
			"метода IJob.Run при выполнении STL команды в плагане.")]
		public bool TryGetAngle(double scale, Position3D startPoint, string prompt, out Angle angle)
		{
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
			return _inputManagerDelegate.TryGetAngle(_inputManager, scale, startPoint, prompt, out angle);
		}

		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод позволяет ввести угол. Ограничение - использовать этот метод " +
			"нельзя внутри другой команды, например внутри " +
			"метода IJob.Run при выполнении STL команды в плагане.")]
		public bool TryGetAngle(string prompt, out Angle angle)
		{
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
			return _inputManagerDelegate.TryGetAngle(_inputManager, prompt, out angle);
		}

		/// <summary>
		/// Returns a KeyWordStatus rather than a bool, so callers tell outcomes apart by status.
		/// keyWords is one string passed on unchanged, and flags are handed on as given.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent, "Метод позволяет запросить ключевое слово.")]
		public KeyWordStatus TryGetKeyWord(string prompt, string keyWords, TextInputOptions flags,
			out string keyWord)
		{
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
			Guard.ThrowIf.Argument.IsNull(keyWords, nameof(keyWords));

			return _inputManagerDelegate.TryGetKeyWord(_inputManager, prompt, keyWords, flags, out keyWord);
		}

		/// <summary>
		/// TryGetText takes no prompt and has no arguments to check, so it forwards straight to the
		/// delegate.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод блокирует документ от выполнения команд, сохранения и закрытия. " +
			"Если документ уже заблокирован у пользователя с пометкой" +
			"'Этот документ заблокирован другим процессом' — повторного выбрасывания этого сообщения не будет.")]
		public bool TryGetText(out string text)
		{
			return _inputManagerDelegate.TryGetText(_inputManager, out text);
		}

		/// <summary>
		/// Distance input measured from startPoint at the given scale; only the prompt is checked.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод позволяет ввести дистанцию. Ограничение - использовать этот метод " +
			"нельзя внутри другой команды, например внутри " +
			"метода IJob.Run при выполнении STL команды в плагане.")]
		public bool TryGetDistance(double scale, Position3D startPoint, string prompt, out Distance distance)
		{
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
			return _inputManagerDelegate.TryGetDistance(_inputManager, scale, startPoint, prompt, out distance);
		}

		/// <summary>
		/// Integer and real input each take only a prompt, which must not be null.
		/// </summary>
		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод позволяет ввести целое число. Ограничение - использовать этот метод " +
			"нельзя внутри другой команды, например внутри " +
			"метода IJob.Run при выполнении STL команды в плагане.")]
		public bool TryGetInt(string prompt, out int result)
		{
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
			return _inputManagerDelegate.TryGetInt(_inputManager, prompt, out result);
		}

		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод позволяет ввести вещественное число. Ограничение - использовать этот метод " +
			"нельзя внутри другой команды, например внутри " +
			"метода IJob.Run при выполнении STL команды в плагане.")]
		public bool TryGetReal(string prompt, out double result)
		{
			Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
			return _inputManagerDelegate.TryGetReal(_inputManager, prompt, out result);
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод позволяет вывести строку в командную строку.")]
		public void Print(string @string)
		{
			Guard.ThrowIf.Argument.IsNull(@string, nameof(@string));
			_inputManagerDelegate.Print(_inputManager, @string);
		}
	}
}

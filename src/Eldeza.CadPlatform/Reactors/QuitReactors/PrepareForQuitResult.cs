/*
 * Result of preparing for quit: success, or failure with a message. Success is encoded by a null
 * error, so Success(), the private constructor and default(PrepareForQuitResult) all mean success,
 * while Fail requires a non-null message.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.Reactors.QuitReactors
{
	public readonly struct PrepareForQuitResult
	{
		private readonly string? _error;

		private PrepareForQuitResult(string? error)
		{
			_error = error;
		}

		[DocumentProperty("Результат был успешным или нет.")]
		public bool IsSuccess => _error is null;

		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод, способ для получения информации об неудачном результате.")]
		public string GetError()
		{
			// Calling GetError on a success result trips this guard because _error is null; check
			// IsSuccess first.
			Guard.ThrowIf.Field.IsNull(_error, nameof(_error));
			return _error!;
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для создания успешного результата.")]
		public static PrepareForQuitResult Success()
		{
			return new PrepareForQuitResult();
		}

		[DocumentMethod(DocumentationProviderType.StateContent, "Метод для создания неудачного результата.")]
		public static PrepareForQuitResult Fail(string error)
		{
			Guard.ThrowIf.Argument.IsNull(error, nameof(error));
			return new PrepareForQuitResult(error);
		}
	}
}

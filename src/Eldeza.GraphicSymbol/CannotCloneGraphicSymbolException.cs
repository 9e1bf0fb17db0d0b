using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Исключение, которое возникает в случае, когда не удалось скопировать условное графическое обозначение.
/// </summary>
public sealed class CannotCloneGraphicSymbolException : Exception
{
	/// <summary>
	/// Keeps the names of the symbols that failed to copy, so the caller can report or retry each
	/// one.
	/// </summary>
	public CannotCloneGraphicSymbolException(string message, ConstantList<string> failedToCopyGraphicSymbols)
		: base(message)
	{
		// A default, uninitialized list struct is rejected here, so FailedToCopyGraphicSymbols is
		// always valid to read.
		Guard.ThrowIf.Argument.IsStructNotInitialized(failedToCopyGraphicSymbols.IsValid, nameof(failedToCopyGraphicSymbols));

		FailedToCopyGraphicSymbols = failedToCopyGraphicSymbols;
	}

	/// <summary>
	/// Same rule as the other constructor, but the exception message comes from the base Exception.
	/// </summary>
	public CannotCloneGraphicSymbolException(ConstantList<string> failedToCopyGraphicSymbols)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(failedToCopyGraphicSymbols.IsValid, nameof(failedToCopyGraphicSymbols));

		FailedToCopyGraphicSymbols = failedToCopyGraphicSymbols;
	}

	/// <summary>
	/// Список условных графических обозначений, который не удалось скопировать.
	/// </summary>
	public ConstantList<string> FailedToCopyGraphicSymbols { get; }
}

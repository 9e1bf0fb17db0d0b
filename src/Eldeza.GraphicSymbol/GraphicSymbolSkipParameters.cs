using System.Collections.Generic;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Параметры пропуска генерации gif для условных графических обозначений
/// </summary>
public sealed class GraphicSymbolSkipParameters
{
	/// <summary>
	/// Skips only the listed symbols; the flag for skipping all of them is false.
	/// </summary>
	public GraphicSymbolSkipParameters(IReadOnlySet<string> needToSkipGraphicSymbols)
		: this(needToSkipGraphicSymbols, false)
	{
		Guard.ThrowIf.Argument.IsNull(needToSkipGraphicSymbols, nameof(needToSkipGraphicSymbols));
	}

	/// <summary>
	/// Skips either all symbols or none, with an empty list.
	/// </summary>
	public GraphicSymbolSkipParameters(bool areAllGraphicSymbolsNeedToSkip)
		: this(new HashSet<string>(), areAllGraphicSymbolsNeedToSkip)
	{
		AreAllGraphicSymbolsNeedToSkip = areAllGraphicSymbolsNeedToSkip;
	}

	/// <summary>
	/// Default: nothing is skipped.
	/// </summary>
	public GraphicSymbolSkipParameters()
		: this(false)
	{
	}

	private GraphicSymbolSkipParameters(IReadOnlySet<string> needToSkipGraphicSymbols, bool areAllGraphicSymbolsNeedToSkip)
	{
		NeedToSkipGraphicSymbols = needToSkipGraphicSymbols;
		AreAllGraphicSymbolsNeedToSkip = areAllGraphicSymbolsNeedToSkip;
	}

	/// <summary>
	/// Плоские пути к стандартным условным графическим обозначениям. Не зависят от версии приложения.
	/// </summary>
	public IReadOnlySet<string> NeedToSkipGraphicSymbols { get; }

	/// <summary>
	/// Все образовательные условные графические обозначения уже сгенерированы.
	/// </summary>
	public bool AreAllGraphicSymbolsNeedToSkip { get; }
}

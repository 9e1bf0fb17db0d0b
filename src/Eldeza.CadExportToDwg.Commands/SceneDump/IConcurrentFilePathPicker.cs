/*
 * Asks for a save path matching a filter. The path is non-null only when the method returns true.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadExportToDwg.Commands.SceneDump
{
	internal interface IConcurrentFilePathPicker
	{
		bool TryGetSavePath(string filter, [MaybeNullWhen(false)] out string path);
	}
}

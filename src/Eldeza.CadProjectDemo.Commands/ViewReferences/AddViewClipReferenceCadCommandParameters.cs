using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences
{
	/// <summary>
	/// Параметры для выполнения команды.
	/// </summary>
	/// <param name="SourceViewId">
	/// Объект, однозначно определяющий чертеж, выбранный для создания по нему видового объекта.
	/// </param>
	public sealed record AddViewClipReferenceCadCommandParameters(
		ViewId SourceViewId) : IMenuCommandParameters;
}

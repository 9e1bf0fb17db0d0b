/*
 * Selects graphic symbols and resizes them according to the given parameters, within a project
 * document command.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;

namespace Eldeza.CadProjectDemo.Commands;

public interface IConcurrentGraphicSymbolResizer
{
    void SelectAndResizeGraphicSymbols(
        CadEnvironment environment,
        ProjectDocumentCommandParameters projectDocumentCommandParameters,
        GraphicSymbolResizeParameters resizeParameters);
}

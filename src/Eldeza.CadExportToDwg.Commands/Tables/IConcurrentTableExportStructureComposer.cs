/*
 * Builds a TableRenderStructure from an input of reference type TInput.
 */
using Eldeza.TableView.Render;

namespace Eldeza.CadExportToDwg.Commands.Tables;

internal interface IConcurrentTableExportStructureComposer<in TInput> where TInput : class
{
    TableRenderStructure Compose(TInput input);
}

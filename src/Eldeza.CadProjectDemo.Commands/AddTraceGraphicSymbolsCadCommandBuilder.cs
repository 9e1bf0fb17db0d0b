/*
 * Decides whether a selected object qualifies for the add-trace-graphic-symbol menu command. The
 * selection qualifies when any product instance view representation, at any level of it, contains
 * an axis drawable and is not hidden on the view by a blanket object. The document container is
 * passed to the base class, and the blanket-object checker is kept here for the visibility test.
 */
namespace Eldeza.CadProjectDemo.Commands;

using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadViewDocuments;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

[MenuCommandBuilder]
internal sealed class AddTraceGraphicSymbolsCadCommandBuilder : AddGraphicSymbolsBaseCadCommandBuilder
{
    /// <summary>
    /// Asked once per axis-bearing product instance, so that instances covered by a blanket object
    /// on the given view do not count.
    /// </summary>
    private readonly IConcurrentBlanketObjectsChecker _blanketObjectsChecker;

    public override string Name => nameof(AddTraceGraphicSymbolsCadCommandBuilder);

    protected override string Label => Strings.AddTraceGraphicSymbol;

    protected override string CadCommandName => "ELDEZA_ADD_TRACE_GRAPHIC_SYMBOL";

    public AddTraceGraphicSymbolsCadCommandBuilder(IConcurrentBlanketObjectsChecker blanketObjectsChecker, IConcurrentReadOnlyDwgViewDocumentContainer documentContainer) : base(documentContainer)
    {
        Guard.ThrowIf.Argument.IsNull(blanketObjectsChecker, nameof(blanketObjectsChecker));
        Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));

        _blanketObjectsChecker = blanketObjectsChecker;
    }

    /// <summary>
    /// Returns true at the first representation that qualifies. For example, if the first of three
    /// has no axis, the second has one but is hidden, and the third has one and is visible, the
    /// result is true at the third. An empty search, or one where nothing qualifies, gives false.
    /// </summary>
    protected override bool IsAnyValidProductInstanceViewRepresentation(
        ObjectSelectionItem objectSelectionItem,
        ViewId viewId)
    {
        // If the selection yields no product instance view representations at any level, the item
        // cannot qualify.
        if (!SelectionUtils.TryGetAnyLevelViewRepresentations<ProductInstanceViewRepresentation>(
            objectSelectionItem,
            out var productInstanceViewRepresentations))
        {
            return false;
        }

        foreach (var productInstanceViewRepresentation in productInstanceViewRepresentations)
        {
            // Representations without an axis drawable are skipped without consulting the blanket
            // checker.
            if (!productInstanceViewRepresentation.ContainsDrawableFamily<IAxis>())
            {
                continue;
            }

            var productInstanceId = productInstanceViewRepresentation.Id.GetProductInstanceId();
            if (!_blanketObjectsChecker.IsInstanceHiddenOnViewByBlanketObject(productInstanceId, viewId))
            {
                return true;
            }
        }

        return false;
    }
}

/*
 * Holds the request to set a stamp template's table: the template product id, a TableTemplate, and
 * a list of StampTemplateMarkerCell entries. All three are exposed as read-only properties.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class SetStampTableTemplateCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public SetStampTableTemplateCommand(
        ProductId stampTemplateId,
        TableTemplate template,
        ConstantList<StampTemplateMarkerCell> markerCells)
    {
        // A null template throws.
        Guard.ThrowIf.Argument.IsNull(template);
        // A default ConstantList, detected through its IsValid flag, throws; an initialized list
        // that holds no cells passes.
        Guard.ThrowIf.Argument.IsStructNotInitialized(markerCells.IsValid, nameof(markerCells));
        StampTemplateId = stampTemplateId;
        Template = template;
        MarkerCells = markerCells;
    }

    public string Name => Strings.SetStampTableTemplateCommand;

    public ProductId StampTemplateId { get; }
    public TableTemplate Template { get; }

    public ConstantList<StampTemplateMarkerCell> MarkerCells { get; }
}

using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events;

/// <summary>
/// Reads the view template a drawing view template product describes; it fails when the project holds no such product.
/// </summary>
public sealed class GetDwgViewTemplateByIdCommand : IRepositoryCommand<IFallibleCommandOutput<ViewDesignTemplate>>
{
    public GetDwgViewTemplateByIdCommand(ProductId dwgViewTemplateId)
    {
        DwgViewTemplateId = dwgViewTemplateId;
    }

    public string Name => Strings.GetDwgViewTemplateCommand;

    public ProductId DwgViewTemplateId { get; }
}

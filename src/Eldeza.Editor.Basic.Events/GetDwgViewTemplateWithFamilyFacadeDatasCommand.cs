/*
 * A repository command that asks for the DWG view template stored under a product id. The template
 * is returned together with family facade data.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events;

public sealed class GetDwgViewTemplateWithFamilyFacadeDatasCommand : IRepositoryCommand<DwgViewTemplateWithFamilyFacadeDatas>
{
    /// <summary>
    /// The id is stored without validation.
    /// </summary>
    public GetDwgViewTemplateWithFamilyFacadeDatasCommand(ProductId dwgViewTemplateId)
    {
        DwgViewTemplateId = dwgViewTemplateId;
    }

    public string Name
    {
        get
        {
            return Strings.GetDwgViewTemplateCommand;
        }
    }

    public ProductId DwgViewTemplateId { get; }
}

/*
 * Request to update a view-template product, identified by ProductId, with a given DWG
 * ViewDesignTemplate. It produces no output.
 */
using Guard;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class UpdateDwgViewTemplateCommand : IRepositoryCommand<EmptyOutput>
    {
        public UpdateDwgViewTemplateCommand(ProductId viewTemplateComponentId, ViewDesignTemplate dwgViewTemplate)
        {
            // Only the template object is null-checked; the ProductId is stored without
            // validation.
            Guard.ThrowIf.Argument.IsNull(dwgViewTemplate);
            this.ViewTemplateComponentId = viewTemplateComponentId;
            this.DwgViewTemplate = dwgViewTemplate;
        }

        public string Name => Strings.UpdateDwgViewTemplateCommand;
        public ProductId ViewTemplateComponentId { get; }
        public ViewDesignTemplate DwgViewTemplate { get; }       
    }
}

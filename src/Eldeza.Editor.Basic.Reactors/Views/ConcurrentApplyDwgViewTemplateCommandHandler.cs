/*
 * Points a product view's current DWG view template at a template product inside one write
 * transaction, importing that product through the program-repositories helper when needed. The
 * steps are: resolve the target view, get or add its ICurrentDwgViewTemplate family, obtain the
 * template product, then set TemplateProductId. Output is always a default EmptyOutput; success is
 * only the flag returned by TryExecuteTransaction.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ProgramRepository;
using Prisarix.Common.Guard;
using TransactionDescription = Eldeza.ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentApplyDwgViewTemplateCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, ApplyDwgViewTemplateCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesImportHelper;
    
    public ConcurrentApplyDwgViewTemplateCommandHandler(IConcurrentRepository repository, IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper)
    {
        Argument.IsNull(programRepositoriesImportHelper);
        Argument.IsNull(repository);
        
        _repository = repository;
        _programRepositoriesImportHelper = programRepositoriesImportHelper;
    }
        
    public bool TryHandle(ApplyDwgViewTemplateCommand input, out EmptyOutput output)
    {
        Argument.IsNull(input);
        output = default;
        return _repository.TryExecuteTransaction(writeAccess =>
            {
                // A missing view ends the lambda without changes.
                if (!writeAccess.TryGetProductView(input.TargetViewId, out var viewElement))
                {
                    return;
                }
                // Get-or-add means a view that never had a template family receives one. The
                // family is added before the import is tried, so a failed import at the next step
                // returns from the lambda after that addition.
                if (!viewElement.TryGetPredefinedFamily<ModelsRepository.BasicData.DwgViewTemplate.ICurrentDwgViewTemplate>(out var dwgViewFamily))
                {
                    dwgViewFamily = viewElement.AddPredefinedFamilyOrThrow<ModelsRepository.BasicData.DwgViewTemplate.ICurrentDwgViewTemplate>();
                }
                // The template is looked up by the model id of TemplateId, using the cloning
                // access of this same write transaction, so an imported product belongs to the
                // same transaction.
                if (!_programRepositoriesImportHelper.TryGetOrImportProgramProduct(input.TemplateId.ModelId, writeAccess.GetCloningRepositoryAccess(), out var templateProduct))
                {
                    return;
                }
                // Only the product id is stored; the template content itself is not copied into
                // the view.
                dwgViewFamily.EditableFacade().SetProperty(c=> c.TemplateProductId, templateProduct.Id);
            },
            TransactionDescription.ApplyDwgViewTemplate);
    }
}

/*
 * Sets a view's DWG file name from its id and projection flag. It returns false without changes
 * unless the view has both IDwgViewParameters and ISpaceDwgViewParameters families.
 */
using System.Linq.Expressions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgFileNameUpdater : IConcurrentDwgFileNameUpdater
{
    public bool TryHandle(IProductView view)
    {
        Argument.IsNull(view);

        if (!view.TryGetPredefinedFamily<IDwgViewParameters>(out var viewParametersFamily) ||
            !view.TryGetPredefinedFamily<ISpaceDwgViewParameters>(out var spaceViewFamily))
        {
            return false;
        }
        
        // The name depends only on the view id and ShowProjection, so calling this again on the
        // same view gives the same name.
        var fileName = DwgViewHelper.CreateDwgFileName(view.Id, spaceViewFamily.Facade().ShowProjection);
        viewParametersFamily.EditableFacade().SetProperty(item => item.DwgFileName, fileName);
        
        return true;
    }
}

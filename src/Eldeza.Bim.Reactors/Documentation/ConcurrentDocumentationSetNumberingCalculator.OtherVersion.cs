/*
 * Computes the numbering of each documentation set from its main-set sheet and document views and
 * attaches it to the project instance. The router chain gathers lightweight numbering items from
 * both view kinds, turns them into numbers through DocumentationSetNumbering.CreateNumbers, then
 * writes the sheet count, auto numbers and first sheet id onto an IMainSetNumbering attachment.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// One instance is shared per project lifetime scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
    ConcurrentDocumentationSetNumberingCalculator : IConcurrentRepositoryDescriptionRouterSubscriber
{
    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router))
            .ForProducts<IDocumentationSetDescription>()
            .With(selector => selector
                    .SelectViews<IMainSetSheetViewDescription>()
                    .SelectLightweight(DocumentationSetNumbering.ToNumberingItem))
            .With(selector => selector
                    .SelectViews<IMainSetDocumentViewDescription>()
                    .SelectLightweight(DocumentationSetNumbering.ToNumberingItem))
            .Select(data =>
            {
                // Only the first item of the nested pair reaches CreateNumbers; the second is
                // discarded.
                var (d, (@as, _)) = data;
                return DocumentationSetNumbering.CreateNumbers(@as, d);
            })
            .ForInstances<IDocumentationProjectInstanceDescription>()
            .Attach<IMainSetNumbering>((data, attachable) =>
            {
                // The attachment is ensured before any property is set, and all three values come
                // from Item1.
                attachable.EnsureAttached()
                    .SetProperty(numbering => numbering.SheetCount, data.Item1.SheetCount)
                    .SetProperty(numbering => numbering.AutoNumbers, data.Item1.AutoNumberTable.AutoNumbers)
                    .SetProperty(numbering => numbering.FirstSheetId, data.Item1.FirstSheetId);
            });
    }
}

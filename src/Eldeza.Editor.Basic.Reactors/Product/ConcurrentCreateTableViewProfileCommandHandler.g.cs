#region

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;

using Prisarix.Common.Guard;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Product;

#pragma warning disable CS1591

/// <summary>
///     Concurrent handler for the <see cref="CreateTableViewProfileCommand"/> class.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentCreateTableViewProfileCommandHandler
    : ConcurrentCreateProductCommandHandlerBase<CreateTableViewProfileCommand>
{
    /// <summary>
    ///     Initializes a new instance of <see cref="ConcurrentCreateTableViewProfileCommandHandler"/> class.
    /// </summary>
    /// <param name="repository">The repository.</param>
    public ConcurrentCreateTableViewProfileCommandHandler(IConcurrentRepository repository) : base(repository,
        TransactionDescription.AddingProduct)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
    }

    /// <inheritdoc />
    protected override void SetupProduct(RepositoryWriteAccess access, IProduct product, CreateTableViewProfileCommand input)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        var profileFamily = product.AddFamilyOrThrow<ITableViewProfile>();
        var controlGroupFamily = product.AddPredefinedFamily<ITableViewGroup>();
        controlGroupFamily.EditableFacade()
            .SetProperty(g => g.GroupUp, true)
            .SetProperty(g => g.InitialCounterValue, 1)
            .SetProperty(g => g.Name, ModelsRepository.BasicData.Resources.Strings.TableViewContentControlGroup);
        profileFamily.EditableFacade()
            .SetProperty(p => p.GlobalCounterInitialValue, 1)
            .SetProperty(p => p.ContentControlGroup, controlGroupFamily.Id.AsUntyped())
            .SetProperty(p => p.ControlElementsFiltering, false)
            .SetProperty(p => p.ControlElementsDuplication, false)
            .SetProperty(p => p.HideEmptyColumnsInEditor, false)
            .SetProperty(p => p.ExportToWordTemplate, new FilePath(FileExtensions.Dotx))
            .SetProperty(p => p.ExportToDwgTemplate, new FilePath(FileExtensions.Dwg))
            .SetProperty(p => p.TitlePageTemplate, new FilePath(FileExtensions.Dwg))
            .SetProperty(p => p.FirstPageTemplate, new FilePath(FileExtensions.Dwg))
            .SetProperty(p => p.SubsequentPagesTemplate, new FilePath(FileExtensions.Dwg));
    }
}
#pragma warning restore CS1591

#region

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.Editor.Basic.Reactors.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.Editor.Basic.Reactors.Resources;
using Prisarix.Common.Guard;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Product;

#pragma warning disable CS1591

/// <summary>
///     Represents the concurrent handler which creates view templates.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCreateViewTemplateCommandHandler
    : ConcurrentCreateProductCommandHandlerBase<CreateViewTemplateCommand>
{
    private readonly IConcurrentDwgViewCreator _viewCreator;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConcurrentCreateViewTemplateCommandHandler"/> class.
    /// </summary>
    /// <param name="viewCreator">Concurrent dwg view creator.</param>
    /// <param name="repository">The repository.</param>
    /// <exception cref="ArgumentNullException">
    ///     Throws if <paramref name="viewCreator"/> or <paramref name="repository"/> was
    ///     <see langword="null"/>.
    /// </exception>
    public ConcurrentCreateViewTemplateCommandHandler(IConcurrentRepository repository,
        IConcurrentDwgViewCreator viewCreator)
        : base(repository, TransactionDescription.AddingProduct)
    {
        Guard.ThrowIf.Argument.IsNull(viewCreator);
        Guard.ThrowIf.Argument.IsNull(repository);

        _viewCreator = viewCreator;
    }

    /// <inheritdoc />
    protected override void SetupProduct(RepositoryWriteAccess access, IProduct product, CreateViewTemplateCommand input)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        product.AddFamilyOrThrow<IDwgViewTemplate>();
        _viewCreator.CreateView(product,
            new ProductDwgViewCreationData(Strings.View2D, true));
    }
}
#pragma warning restore CS1591

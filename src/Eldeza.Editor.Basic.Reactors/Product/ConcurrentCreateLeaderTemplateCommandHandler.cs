/*
 * Creates a leader template product. The creation base opens the transaction and creates the named
 * product with no kind. SetupProduct then adds the leader template family, gives the product a 2D
 * view, and places one leader of the command's type in that view at a fixed default position. The
 * view and the leader come from injected creators, and the leader creator reads through the
 * transaction's read access.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Reactors.Leaders;
using Eldeza.Editor.Basic.Reactors.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Product;

[global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentCreateLeaderTemplateCommandHandler : ConcurrentCreateProductCommandHandlerBase<CreateLeaderTemplateCommand>
{
    private static readonly Position3D DefaultLeaderExtensionLinePosition3D = Position3D.Zero;

    /// <summary>
    /// The offset is 0 m along X and 0.2 m along Y. Static initializers run top to bottom, so both
    /// defaults must stay above DefaultLeaderPosition, which reads them. With Zero and this offset,
    /// DefaultLeaderPosition becomes (0 m, 0.2 m), (0 m, 0 m) and height 0.
    /// </summary>
    private static readonly Position2D DefaultLeaderExtensionToLeaderOffset = new Position2D(Meter.Zero, Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(0.2));

    /// <summary>
    /// Built once from the two defaults above (the leader at the extension line's point shifted by the offset, at its
    /// height) and passed by in reference to every leader created.
    /// </summary>
    private static readonly ModelsRepository.BasicData.LeaderPositionParameters DefaultLeaderPosition = new ModelsRepository.BasicData.LeaderPositionParameters(
        new Position2D(DefaultLeaderExtensionLinePosition3D.X + DefaultLeaderExtensionToLeaderOffset.X, DefaultLeaderExtensionLinePosition3D.Y + DefaultLeaderExtensionToLeaderOffset.Y),
        new Position2D(DefaultLeaderExtensionLinePosition3D.X, DefaultLeaderExtensionLinePosition3D.Y),
        DefaultLeaderExtensionLinePosition3D.Z);

    private readonly IConcurrentDwgViewCreator _viewCreator;

    private readonly IConcurrentLeaderCreator _leaderCreator;

    public ConcurrentCreateLeaderTemplateCommandHandler(IConcurrentRepository repository, IConcurrentDwgViewCreator viewCreator, IConcurrentLeaderCreator leaderCreator)
        : base(repository, TransactionDescription.AddingProduct, null)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(viewCreator);
        Guard.ThrowIf.Argument.IsNull(leaderCreator);
        _viewCreator = viewCreator;
        _leaderCreator = leaderCreator;
    }

    protected override void SetupProduct(RepositoryWriteAccess access, IProduct product, CreateLeaderTemplateCommand input)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(product);
        product.AddFamilyOrThrow<ILeaderTemplate>();
        // The view is created before the leader because the leader creator receives it as the view
        // to create the leader in.
        IProductView view = CreateTemplateView(product);
        // ProductInstanceId.Empty is passed as the instance id. The command's product name is
        // passed as the last argument, and the leader type comes straight from the command.
        _leaderCreator.Create(access.ReadAccess, view, input.LeaderType, ProductInstanceId.Empty, in DefaultLeaderPosition, input.ProductName);
    }

    private IProductView CreateTemplateView(IProduct templateProduct)
    {
        // The creation data uses the localized View2D resource string and a true flag; the view
        // creator then adds the view to the template product.
        Eldeza.Editor.Basic.Events.Views.ProductDwgViewCreationData creationData = new Eldeza.Editor.Basic.Events.Views.ProductDwgViewCreationData(Eldeza.Editor.Basic.Reactors.Resources.Strings.View2D, true);
        return _viewCreator.CreateView(templateProduct, creationData);
    }
}

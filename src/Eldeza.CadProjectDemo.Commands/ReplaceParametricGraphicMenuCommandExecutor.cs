/*
 * Adds a project explorer context-menu command for view items that replaces an item's parametric
 * graphic with a 3D part the user picks in the active CAD drawing. CanExecute offers the command
 * only for drawing-based views outside the leader-template and construction categories whose model
 * id is a known parametric graphic product. ExecuteAsync hands a CadEnvironmentAction to the CAD
 * context executor. Inside it, TryExtract prompts for one top-level entity, saves it to bytes and
 * collects its parametric variables. A ReplaceParametricGraphicCommand is then sent for the item's
 * model id. If any extraction step fails, the action returns quietly and nothing is sent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

using Eldeza.CommonValueObjects;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Objects.Primitives;

using Nexus = Prisarix.CadInterop;
using Prisarix.CadInterop.Services;

using CadEnvironment = Eldeza.CadPlatform.CadEnvironment;
using CadPlatformValueObjects = Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadProjectDemo.Commands;

[ContextMenuCommand( typeof( ReplaceParametricGraphicMenuCommandDescriptor ), typeof( IProjectLifetimeTag ) )]
internal sealed class ReplaceParametricGraphicMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    /// <summary>
    /// Read in CanExecute to check whether the item's model id is registered as a parametric
    /// graphic product.
    /// </summary>
    private readonly IConcurrentClientRepository _clientRepository;

    /// <summary>
    /// Runs the selection and extraction inside a CAD environment, which supplies the document
    /// manager and parts manipulator.
    /// </summary>
    private readonly IConcurrentCadContextExecutor _contextExecutor;

    /// <summary>
    /// Receives the ReplaceParametricGraphicCommand once extraction succeeds.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public ReplaceParametricGraphicMenuCommandExecutor
    (
        IConcurrentClientRepository?           clientRepository,
        IConcurrentCadContextExecutor?         contextExecutor,
        IConcurrentRepositoryCommandsClient?   commandsClient
    )
        : base()
    {
        // After these guards, all three fields are non-null for the rest of the object's life.
        Guard.ThrowIf.Argument.IsNull( clientRepository,  nameof( clientRepository  ) );
        Guard.ThrowIf.Argument.IsNull( commandsClient,    nameof( commandsClient    ) );
        Guard.ThrowIf.Argument.IsNull( contextExecutor,   nameof( contextExecutor   ) );

        _clientRepository   = clientRepository;
        _contextExecutor    = contextExecutor;
        _commandsClient     = commandsClient;
    }

    /// <summary>
    /// All four conditions must hold. For example, an item in the Constructions category is refused
    /// even if its model id is a parametric graphic product.
    /// </summary>
    protected override bool CanExecute( ViewItem? item )
    {
        Guard.ThrowIf.Argument.IsNull( item, nameof( item ) );

        // The model id is the lookup key into ParametricGraphicProducts, and ExecuteAsync sends
        // the same id in the command.
        var digital_bim_object_id   = item.Id.DataObjectId.ModelId;

        bool result = item.ViewData is ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData &&
                      ! item.Category.Equals( BuiltInCategories.LeaderTemplates ) &&
                      ! item.Category.Equals( BuiltInCategories.Constructions ) &&
                      _clientRepository.GetParametricGraphicProductsData().ParametricGraphicProducts.ContainsKey( digital_bim_object_id );

        return result;

    }

    protected override Task ExecuteAsync( ViewItem? item )
    {
        Guard.ThrowIf.Argument.IsNull( item, nameof( item ) );


        // The id is read before the action is built, so the closure captures it from the item
        // passed to this call.
        var viewId              = item.Id;
        var digital_bim_object_id      = viewId.DataObjectId.ModelId;

        // The returned task is already completed whatever the action does, so callers cannot tell
        // from it whether a command was sent.
        _contextExecutor.Send
        (
            new CadEnvironmentAction
            (
                env  =>
                {

                    // Failure covers no active document, no entity selected, or the part save
                    // failing; none of these is reported to the user.
                    if ( !TryExtract( env.DocManager, env.Mc3DPartsManipulator, out byte[]? data, out ConstantList<ParametricGraphicVariable> variables ) )
                    {
                        return;
                    }

                    // NotNullWhen(true) on data lets the compiler treat it as non-null here, after
                    // a successful extraction.
                    var command = new ReplaceParametricGraphicCommand( digital_bim_object_id, data, variables );

                    _commandsClient.SendCommand( command );
                }
            )
        );

        return Task.CompletedTask;
    }
    /// <summary>
    /// Every false return leaves data null and variables at default, because both are assigned
    /// before any check. The steps run in order, and the first failure stops the rest.
    /// </summary>
    private bool TryExtract
    (
        DocManager              docManager,
        Mc3DPartsManipulator    partsManipulator,
        [NotNullWhen( true )]out byte[]?                            data,
        out ConstantList<ParametricGraphicVariable>     variables
    )
    {
        data           = null;
        variables       = default;

        var activeDocument = docManager.ActiveDocument();

        if ( activeDocument is null )
        {
            return false;
        }

        // Prompts with the localized SelectEntity text and yields a cookie for the chosen entity,
        // which is then passed to the part save.
        if ( !activeDocument.SelectionSetManager.SelectOneTopLevelEntity( Resources.Strings.SelectEntity, out var beCookie ) )
        {
            return false;
        }

        // Filled by Save3DPartToBytes; its Variables become the command's variable list.
        var importResult = default( ParametricModelingImportResult );

        var beColor = default( Prisarix.CadInterop.Objects.Primitives.Color );
        var beTransparency = default( Transparency );

        // Writes the serialized part into data through the ref argument; a false result abandons
        // the whole extraction.
        if (!partsManipulator.Save3DPartToBytes( beCookie,
                                                ref data,
                                                ref beColor,
                                                ref beTransparency,
                                                ref importResult ) )
        {
            return false;
        }

        // Each import variable becomes a ParametricGraphicVariable with its name, description,
        // expression and value copied, and the order is kept.
        var variables_ = importResult.Variables.ToReadOnly()
        .Select( p => new ParametricGraphicVariable(p.Name, p.Description, p.Expression, p.Value) );

        // Materializing here runs the lazy Select once and stores a fixed list in the out
        // parameter.
        variables = variables_.ToConstantList();

        return true;
    }

}

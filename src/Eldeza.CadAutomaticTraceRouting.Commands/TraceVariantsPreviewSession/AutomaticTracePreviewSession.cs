/*
 * Creates a temporary preview entity in the model space of a given database when the session is
 * constructed, and erases it again when the session is disposed. The constructor opens the block
 * table and model space only long enough to append the entity, and keeps just its ObjectId.
 * FreeManagedResources reopens the entity by that id, so the entity must still exist in the
 * database when the session is disposed.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

/// <summary>
///     Represents a preview session for showing different trace variants.
/// </summary>
internal sealed partial class AutomaticTracePreviewSession : Disposable, IAutomaticTracePreviewSession
{
	private readonly ConstantList<ITemporaryViewRepresentationMediator<IAutomaticTraceViewRepresentation>> _viewRepresentationMediators;
	private readonly CadCommandEnvironmentProvider _commandEnvironmentProvider;
	private readonly ObjectId _previewEntityId;
	/// <summary>
	/// Resolved through the command environment provider on every access, so disposal uses whatever
	/// open service the environment holds at that moment.
	/// </summary>
	private OpenCadObjectService OpenService => _commandEnvironmentProvider.CadEnvironment.OpenCadObjectService;
	private static int FirstVariantIndex => 0;

	/// <summary>
	///     Initializes a new instance of the <see cref="AutomaticTracePreviewSession" /> class.
	/// </summary>
	/// <param name="commandEnvironmentProvider">Cad command environment provider.</param>
	/// <param name="databaseProvider">Database provider.</param>
	/// <param name="viewRepresentationMediators">Automatic trace view representation mediators.</param>
	public AutomaticTracePreviewSession(
		CadCommandEnvironmentProvider commandEnvironmentProvider,
		PredefinedDatabaseProvider databaseProvider,
		ConstantList<ITemporaryViewRepresentationMediator<IAutomaticTraceViewRepresentation>> viewRepresentationMediators)
	{
		Guard.ThrowIf.Argument.IsNull(commandEnvironmentProvider);
		Guard.ThrowIf.Argument.IsNull(databaseProvider);
		// ConstantList is checked with IsStructNotInitialized through its validity flag rather
		// than with a null check.
		Guard.ThrowIf.Argument.IsStructNotInitialized(viewRepresentationMediators.IsValid);

		_viewRepresentationMediators = viewRepresentationMediators;
		_commandEnvironmentProvider = commandEnvironmentProvider;
		var openService = commandEnvironmentProvider.CadEnvironment.OpenCadObjectService;

		var databaseCookie = databaseProvider.GetDatabase();
		// The block table is opened read-only and model space for write, because only model space
		// receives the new entity. All three cookies are released when the constructor ends.
		using var blockTableCookie = openService.OpenBlockTableOrThrow(databaseCookie, OpenMode.ForRead);
		using var modelSpaceCookie = openService.OpenModelSpaceOrThrow(blockTableCookie.Object, OpenMode.ForWrite);
		using var entityCookie = CadPrimitivesFactory.CreateEntity<AutomaticTracePreviewEntity>(modelSpaceCookie.Object.NewEntry<AutomaticTracePreviewEntity>()).Append().ToCookie();
		_previewEntityId = entityCookie.Object.ObjectId;
		// The database provider is handed to the entity while its cookie is still open.
		entityCookie.Object.SetDatabaseProvider(databaseProvider);
	}

	/// <inheritdoc />
	protected override void FreeManagedResources()
	{
		using (var entityCookie = OpenService.OpenOrThrow<AutomaticTracePreviewEntity>(_previewEntityId, OpenMode.ForWrite))
		{
			entityCookie.Object.Erase(true);
		}
	}
}

/*
 * The factory holds two draw-replacement factories and, on each Create, combines them with the
 * caller's lifetime and CAD environment into a ViewRepresentationExporter. Export then prepares a
 * view representation with fresh world and viewport draw replacements created in that lifetime. It
 * sets line weight and colour from the source traits on the world draw, then runs the
 * representation's SubWorldDraw in the DWG export draw context with no grip offsets. Because the
 * exporter is a ref struct, it lives only on the stack: it cannot be stored in a field, boxed or
 * kept across an await.
 */
using Eldeza.Interceptors;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadSimplifiedServicesForDrawing;
using Eldeza.CadExportToDwg.Commands.ViewExporter;
using Eldeza.CadPlatform;
using Eldeza.CadExportToDwg.Commands.WorldDraw;

namespace Eldeza.CadExportToDwg.Commands.ViewRepresentationExporter;

/// <summary>
/// Create returns the exporter by value, so every call gives a separate exporter bound to the
/// arguments passed.
/// </summary>
[Prisarix.Common.CodeConventions.Attributes.InterceptorProxy]
internal interface IConcurrentViewRepresentationExporterFactory
{
	ViewRepresentationExporter Create(ILifetime lifetime, CadEnvironment cadEnvironment);
}

/// <summary>
/// The factory keeps no per-call state; the two injected factories are its only fields and are
/// shared by every exporter it creates.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewRepresentationExporterFactory :
	IConcurrentViewRepresentationExporterFactory
{
	private readonly IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>> _worldDrawReplacementFactory;
	private readonly IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>> _viewportDrawReplacementFactory;

	public ConcurrentViewRepresentationExporterFactory(
		IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>> worldDrawReplacementFactory,
		IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>> viewportDrawReplacementFactory)
	{
		Guard.ThrowIf.Argument.IsNull(viewportDrawReplacementFactory, nameof(viewportDrawReplacementFactory));
		Guard.ThrowIf.Argument.IsNull(worldDrawReplacementFactory, nameof(worldDrawReplacementFactory));

		_worldDrawReplacementFactory = worldDrawReplacementFactory;
		_viewportDrawReplacementFactory = viewportDrawReplacementFactory;
	}

	public ViewRepresentationExporter Create(ILifetime lifetime, CadEnvironment cadEnvironment)
	{
		// A struct cannot be null, so a default CadEnvironment is rejected through its
		// IsInitialized flag instead.
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

		// Each call builds a new exporter around the same two shared factories.
		return new ViewRepresentationExporter(
			lifetime,
			cadEnvironment,
			_worldDrawReplacementFactory,
			_viewportDrawReplacementFactory);
	}
}

/// <summary>
/// Экспортирует представление изделия в dwg.
/// </summary>
internal readonly ref struct ViewRepresentationExporter
{
	/// <summary>
	/// The lifetime is passed to both replacement factories on every Export call.
	/// </summary>
	private readonly ILifetime _lifetime;
	/// <summary>
	/// The environment is used only to build the entity controller for each Export call.
	/// </summary>
	private readonly CadEnvironment _cadEnvironment;
	private readonly IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>> _worldDrawReplacementFactory;
	private readonly IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>> _viewportDrawReplacementFactory;

	public ViewRepresentationExporter(
		ILifetime lifetime,
		CadEnvironment cadEnvironment,
		IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>> worldDrawReplacementFactory,
		IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>> viewportDrawReplacementFactory)
	{
		// The constructor repeats the factory's checks, so an exporter built directly still
		// rejects an uninitialized environment or null dependencies.
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(viewportDrawReplacementFactory, nameof(viewportDrawReplacementFactory));
		Guard.ThrowIf.Argument.IsNull(worldDrawReplacementFactory, nameof(worldDrawReplacementFactory));
		Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

		_lifetime = lifetime;
		_cadEnvironment = cadEnvironment;
		_worldDrawReplacementFactory = worldDrawReplacementFactory;
		_viewportDrawReplacementFactory = viewportDrawReplacementFactory;
	}

	/// <summary>
	/// Вызывает метод SubWorldDraw представления.
	/// </summary>
	public void Export(
		IViewRepresentation representation,
		IGiWorldDraw worldDraw,
		SourceEntityTraits sourceEntityTraits)
	{
		// The representation's own draw, and the settings passed in, are not checked for null
		// here.
		Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
		Guard.ThrowIf.Argument.IsNull(representation, nameof(representation));

		// New world and viewport replacements are created on every Export call, so a
		// representation never reuses replacements from an earlier call.
		representation.SetUpDraw(
			_worldDrawReplacementFactory.Create(_lifetime),
			_viewportDrawReplacementFactory.Create(_lifetime));

		// With using var, the traits cookie is disposed only when the method returns, after
		// SubWorldDraw. The line weight and colour set below therefore apply to everything the
		// representation draws.
		using var traitsCookie = worldDraw.SubEntityTraits().NewTraits();

		traitsCookie.SetLineWeight(sourceEntityTraits.LineWeight);
		traitsCookie.SetColor(sourceEntityTraits.Color);

		// A new entity controller is created for each export from the stored environment.
		var entityController = EntityControllerCreator.Create(_cadEnvironment);

		// Empty grip offsets and the DwgExport context are passed because no interactive grips
		// exist while drawing for the file.
		representation.SubWorldDraw(
			worldDraw,
			entityController,
			GripOffsetsProvider<ICustomGripData>.Empty,
			EntityDrawContext.DwgExport());
	}
}

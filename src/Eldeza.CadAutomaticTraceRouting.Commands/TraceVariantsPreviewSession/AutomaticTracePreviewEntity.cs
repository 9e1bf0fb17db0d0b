using System;
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using static Prisarix.CadInterop.Objects.CustomObjects.CadDbEntityBase;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

/// <summary>
///     Entity for preview automatic trace variants.
/// </summary>
[CadDbEntityInheritor(new Type[] { }, DwgClassName = $"{nameof(Eldeza)}.{nameof(CadAutomaticTraceRouting)}.{nameof(Commands)}.{nameof(TraceVariantsPreviewSession)}.{nameof(AutomaticTracePreviewEntity)}")]
internal sealed class AutomaticTracePreviewEntity : TemporaryCadDbEntity<IAutomaticTraceViewRepresentation>
{
	/// <summary>
	///     Initializes a new instance of the <see cref="AutomaticTracePreviewEntity" /> class.
	/// </summary>
	/// <param name="context">Cad object context.</param>
	public AutomaticTracePreviewEntity(ICadContext context) : base(context)
	{
		Guard.ThrowIf.Argument.IsNull(context);
	}

	/// <summary>
	///     Sets database provider.
	/// </summary>
	/// <param name="predefinedDatabaseProvider">Predefined database provider.</param>
	public void SetDatabaseProvider(PredefinedDatabaseProvider predefinedDatabaseProvider)
	{
		Guard.ThrowIf.Argument.IsNull(predefinedDatabaseProvider);

		// The entity stores the provider it is given, so the session sets the one it used to
		// create the entity.
		DatabaseProvider = predefinedDatabaseProvider;
	}

	/// <summary>
	///     Sets view representation mediator.
	/// </summary>
	/// <param name="mediator">Automatic trace view representation mediator.</param>
	public void SetMediator(ITemporaryViewRepresentationMediator<IAutomaticTraceViewRepresentation> mediator)
	{
		Guard.ThrowIf.Argument.IsNull(mediator);

		ViewRepresentationMediator = mediator;
	}
}

/*
 * Defines the temporary CAD entity that shows jig previews. Its mediator and database provider are
 * set once, by the first setup call.
 */
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using static Prisarix.CadInterop.Objects.CustomObjects.CadDbEntityBase;

namespace Eldeza.CadCommands.Common;

/// <summary>
/// This DWG class name string registers the type with the CAD database, so changing it changes that
/// registration.
/// </summary>
[CadDbEntityInheritor(DwgClassName = "Eldeza.CadCommands.Common.JigSpaceViewEntity")]
public sealed class JigSpaceViewEntity : TemporaryCadDbEntity<ITemporaryViewRepresentation>
{
    public JigSpaceViewEntity(ICadContext context)
        : base(context)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
    }

    public void SetupEntityIfNeeded(
        PredefinedDatabaseProvider databaseProvider,
        ITemporaryViewRepresentationMediator<ITemporaryViewRepresentation> mediator)
    {
        Guard.ThrowIf.Argument.IsNull(databaseProvider, nameof(databaseProvider));
        Guard.ThrowIf.Argument.IsNull(mediator, nameof(mediator));

        // `??=` keeps the first mediator and the first provider. Later calls with other values are
        // ignored.
        ViewRepresentationMediator ??= mediator;
        DatabaseProvider ??= databaseProvider;
    }
}

/*
 * A temporary CAD entity whose schematic trace is drawn through a
 * SchematicTraceViewRepresentation. SetupEntity attaches the mediator and database provider.
 * SetNewTraceData then checks that the entity is open for write and hands the new trace geometry
 * to the mediator's representation.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable

using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

[CadDbEntityInheritor(DwgClassName = "Galmeria.CadViewEntities.AssociativityObjectTransformation.SchematicTraceEntity")]
public sealed class SchematicTraceEntity : TemporaryCadDbEntity<SchematicTraceViewRepresentation> {
    public SchematicTraceEntity(ICadContext context) : base(context) {
        Guard.ThrowIf.Argument.IsNull(context);
    }

    internal void SetupEntity(
        PredefinedDatabaseProvider databaseProvider,
        ITemporaryViewRepresentationMediator<SchematicTraceViewRepresentation> mediator) {
        Guard.ThrowIf.Argument.IsNull(databaseProvider);
        Guard.ThrowIf.Argument.IsNull(mediator);

        ViewRepresentationMediator = mediator;
        DatabaseProvider = databaseProvider;
    }

    public void SetNewTraceData(TransformedTrace transformedTrace) {
        Guard.ThrowIf.Argument.IsNull(transformedTrace);

        // Requires the entity and its extended data to be open for write before any change is
        // made.
        AssertWriteEnabled(isWriteDbEnabled: true, isWriteXDataEnabled: true);

        // With no mediator set, the new trace data is dropped without error.
        ViewRepresentationMediator?.ViewRepresentation.SetNewTraceData(transformedTrace);
    }
}

/*
 * Restores a parametric 3D part from stored bytes into the project's in-memory CAD database, and
 * reuses a block table record whose generated name matches. Both public Restore overloads take
 * their services from a controller and open the database through GetInMemoryDatabase. They then
 * run the private restore pipeline and register the resulting part id with the graphic data and
 * variables. The pipeline looks up the record by name. If the record already holds a part, that id
 * is returned with nothing restored. Otherwise the bytes are restored into the found record or a
 * newly appended one, and the cache miss counter goes up. After a restore, variable expressions
 * that differ from the supplied values are set, and the part is rebuilt at most once.
 */
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.LongOperationProgress;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ParametricModeling.DataDefinition;
using Eldeza.ParametricModeling.PersistentCaches;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentParametricGraphicRestorer : IConcurrentParametricGraphicRestorer
{
    /// <summary>
    /// Passed as the prefix argument whenever a block table record name is generated for a graphic.
    /// </summary>
    private const string ParametricGraphicPrefix = "GalmeriaParametricGraphic";

    private readonly IConcurrentCadDatabaseProvider _cadDatabaseProvider;
    private readonly IConcurrentParametricGraphicRegistry _parametricGraphicRegistry;
    private readonly IProjectLocation _projectLocation;
    /// <summary>
    /// Incremented only when bytes are actually restored, whether into an existing empty record or
    /// a new one; reusing an existing part leaves it unchanged.
    /// </summary>
    private readonly IConcurrentParametricCacheMissCounter _cacheMissCounter;


    public ConcurrentParametricGraphicRestorer(
        IConcurrentCadDatabaseProvider cadDatabaseProvider,
        IConcurrentParametricGraphicRegistry parametricGraphicRegistry,
        IProjectConfiguration projectConfiguration,
        IConcurrentParametricCacheMissCounter cacheMissCounter)
    {
        Guard.ThrowIf.Argument.IsNull(cadDatabaseProvider);
        Guard.ThrowIf.Argument.IsNull(parametricGraphicRegistry);
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);
        Guard.ThrowIf.Argument.IsNull(cacheMissCounter);

        _cadDatabaseProvider = cadDatabaseProvider;
        _parametricGraphicRegistry = parametricGraphicRegistry;
        // Only the project location is kept from the configuration, read once here.
        _projectLocation = projectConfiguration.ProjectLocation;
        _cacheMissCounter = cacheMissCounter;
    }


    /// <summary>
    /// Registration runs on every call, including when an existing part was reused, so the same id
    /// is registered again with the variables of this call.
    /// </summary>
    public Guid Restore(
        CadController cadController,
        IParametricGraphic parametricGraphic,
        IReadOnlyDictionary<string, string> variables)
    {
        Guard.ThrowIf.Argument.IsNull(parametricGraphic);
        Guard.ThrowIf.Argument.IsNull(variables);

        var openCadObjectService = cadController.OpenCadObjectService;
        var partsManipulator = cadController.PartsManipulator;
        var databaseProvider = cadController.DatabaseProvider;
        var databaseOpener = cadController.DocManager;

        var inMemoryDatabase = GetInMemoryDatabase(databaseOpener, databaseProvider);

        var partId = Restore(parametricGraphic, variables, inMemoryDatabase, partsManipulator, openCadObjectService);
        _parametricGraphicRegistry.RegisterParametricGraphicById(partId,
            new ParametricGraphic(parametricGraphic.Data, variables));

        return partId;
    }

    /// <summary>
    /// Same steps as the CadController overload, with the services taken from a GraphicController.
    /// </summary>
    public Guid Restore(
        GraphicController graphicController,
        IParametricGraphic parametricGraphic,
        IReadOnlyDictionary<string, string> variables)
    {
        Guard.ThrowIf.Argument.IsNull(parametricGraphic);
        Guard.ThrowIf.Argument.IsNull(variables);

        var openCadObjectService = graphicController.OpenCadObjectService;
        var partsManipulator = graphicController.PartsManipulator;
        var databaseProvider = graphicController.DatabaseProvider;
        var databaseOpener = graphicController.DocManager;

        var inMemoryDatabase = GetInMemoryDatabase(databaseOpener, databaseProvider);

        var partId = Restore(parametricGraphic, variables, inMemoryDatabase, partsManipulator, openCadObjectService);
        _parametricGraphicRegistry.RegisterParametricGraphicById(partId,
            new ParametricGraphic(parametricGraphic.Data, variables));

        return partId;
    }

    /// <summary>
    /// Asks the concurrent provider for a database id for the project location and this opener,
    /// then opens it through the controller's provider; if it cannot be provided, a postcondition
    /// failure is thrown.
    /// </summary>
    private CadDatabaseCookie GetInMemoryDatabase(DocManager databaseOpener, CadDatabaseProvider databaseProvider)
    {
        var databaseId = _cadDatabaseProvider.GetOrCreateDatabase(_projectLocation, databaseOpener);

        var databaseIsOpened = databaseProvider.TryProvide(databaseId, out var inMemoryDatabase);
        Guard.ThrowIf.Postcondition.Failed(databaseIsOpened);

        return inMemoryDatabase;
    }

    private Guid Restore(
        IParametricGraphic parametricGraphic,
        IReadOnlyDictionary<string, string> variables,
        CadDatabaseCookie inMemoryDatabase,
        Mc3DPartsManipulator partsManipulator,
        OpenCadObjectService openCadObjectService)
    {
        // Assigned from either the record found by name or a newly appended record, and still used
        // after the block table cookie is disposed.
        ObjectId blockTableRecordId;

        using (var blockTableCookie = openCadObjectService.OpenBlockTableOrThrow(inMemoryDatabase, OpenMode.ForRead))
        {
            var blockTable = blockTableCookie.Object;

            // The lookup key for the record; a new record gets exactly this name, so a later call
            // that yields the same name finds it.
            var blockTableRecordName = ParametricGraphicBlockTableRecordNameGenerator.GenerateBlockTableRecordName(
                parametricGraphic,
                variables,
                ParametricGraphicPrefix);

            if (openCadObjectService.TryOpenTableRecordByName(
                blockTableRecordName, blockTable, OpenMode.ForRead, out var existingBlockTableRecord))
            {
                using var existingBlockTableRecordCookie = existingBlockTableRecord.ToCookie();
                blockTableRecordId = existingBlockTableRecord.ObjectId;

                // Guid.Empty here means the record holds no part yet.
                var partId = partsManipulator.GetFirstMcPartIdInBlockTableRecord(blockTableRecordId);

                // Cache hit: the part already lives in this record, so nothing is restored and the
                // miss counter is not touched.
                if (partId != Guid.Empty)
                    return partId;

                // The record exists but holds no part, so the bytes are restored into it. Any
                // failure message includes the record's entity count.
                partId = Restore(partsManipulator, parametricGraphic, variables, blockTableRecordId);

                var isOk = partId != Guid.Empty;

                Guard.ThrowIf.Postcondition.Failed(isOk, $"partId: {partId}, " +
                    $"blockTableRecordName: {blockTableRecordName}, " +
                    $"entity count: {existingBlockTableRecord.NewIterator().Count()}");

                _cacheMissCounter.Increment();
                return partId;
            }

            // No record with this name exists, so a new one is appended while the block table is
            // still open.
            blockTableRecordId = NewBlockTableRecord(blockTable, blockTableRecordName);
        }

        // Runs after the block table cookie has been disposed.
        var newPartId = Restore(partsManipulator, parametricGraphic, variables, blockTableRecordId);
        _cacheMissCounter.Increment();
        return newPartId;
    }

    /// <summary>
    /// Creates an entry from the block table, names it and appends it. The id is read through a
    /// cookie that is disposed on return.
    /// </summary>
    private static ObjectId NewBlockTableRecord(IDbBlockTable blockTable, string blockTableRecordName)
    {
        var newId = CadPrimitivesFactory.CreateBlockTableRecord(
                blockTable.NewBlockTableEntry<IDbBlockTableRecord>(), blockTableRecordName)
            .Append();

        using var newIdCookie = newId.ToCookie();
        return newIdCookie.Object.Id;
    }

    /// <summary>
    /// partBlockTableRecordId is passed by ref and may be changed by the manipulator, but variable
    /// updates still use the original blockTableRecordId.
    /// </summary>
    private static Guid Restore(
        Mc3DPartsManipulator partsManipulator,
        IParametricGraphic parametricGraphic,
        IReadOnlyDictionary<string, string> variables,
        ObjectId blockTableRecordId)
    {
        var partBlockTableRecordId = blockTableRecordId;
        var partData = default(ParametricModelingImportResult);
        var isRestore3DPartFromBytes = partsManipulator.Restore3DPartFromBytes(
            parametricGraphic.Data,
            ref partBlockTableRecordId,
            ref partData);
        // A false result throws before partData is read.
        Guard.ThrowIf.Postcondition.Failed(isRestore3DPartFromBytes, "Restore3DPartFromBytes is false");

        var partId = partData.PartId;

        UpdateVariablesIfNeed(partsManipulator, blockTableRecordId, partId, partData.Variables, variables);

        return partId;
    }

    /// <summary>
    /// Part variables are matched to supplied values by name. For example, with part variable "L" =
    /// "100" and supplied {"L": "120"}, "120" is set. If "100" is supplied or "L" is absent, the
    /// variable is left as it is. Supplied names the part lacks are ignored.
    /// </summary>
    private static void UpdateVariablesIfNeed(Mc3DPartsManipulator partsManipulator, ObjectId blockTableRecordId,
        Guid partId, IReadOnlyList<Variable> variables, IReadOnlyDictionary<string, string> newVariablesValues)
    {
        var requiredRecalculation = false;
        foreach (var variable in variables)
        {
            var hasFoundValue = newVariablesValues.TryGetValue(variable.Name, out var value);
            // Ordinal comparison, so "100" against "100.0", or a difference only in letter case,
            // counts as a change.
            if (hasFoundValue && variable.Expression.Equals(value, StringComparison.Ordinal) == false)
            {
                partsManipulator.TrySetVariableExpression(blockTableRecordId, variable.VariableId, value!);
                requiredRecalculation = true;
            }
        }

        // The rebuild runs once for any number of changed variables. It also runs when
        // TrySetVariableExpression reported failure, because that result is not checked.
        if (requiredRecalculation)
            partsManipulator.RebuildContent(partId);
    }
}

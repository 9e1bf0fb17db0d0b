/*
 * Builds, or reuses, a block table record in the project's in-memory database that holds the
 * projected graphic of an entity for a given origin and normal. GetOrCreateBlockTableRecord
 * resolves that database through the injected provider and derives a record name from the entity's
 * owning block and the rounded origin and normal. If the block table already has that name, it
 * returns the existing record. Otherwise it appends a new record under that name and asks the
 * controller's flatten service to calculate hidden edges for the entity with the new record's id.
 */
using System.Globalization;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProjectionOfGraphicCreator : IConcurrentProjectionOfGraphicCreator
    {
        /// <summary>
        /// Culture-independent format whose decimal separator is "_", so the numbers in a record
        /// name contain no "." and do not change with the current culture.
        /// </summary>
        private static readonly NumberFormatInfo ValidBlockTableRecordSeparator = new() { NumberDecimalSeparator = "_" };
        /// <summary>
        /// Origin coordinates keep one decimal and normal components keep five. Origins such as
        /// 1.26 and 1.29 both truncate to 1.2, so they map to the same record name and share one
        /// record.
        /// </summary>
        private const int OriginDigitsRound = 1;
        private const int NormalDigitsRound = 5;
        
        private readonly IConcurrentProjectDatabaseInMemoryProvider _projectDatabaseInMemoryProvider;

        public ConcurrentProjectionOfGraphicCreator(IConcurrentProjectDatabaseInMemoryProvider projectDatabaseInMemoryProvider)
        {
            Guard.ThrowIf.Argument.IsNull(projectDatabaseInMemoryProvider, nameof(projectDatabaseInMemoryProvider));
            _projectDatabaseInMemoryProvider = projectDatabaseInMemoryProvider;
        }

        /// <summary>
        /// Returns the id of the projection record: the one in the block table if the derived name
        /// exists, else a newly built one. Throws if entityId is null, if the database cannot be
        /// provided or if the hidden-edge calculation fails.
        /// </summary>
        public ObjectId GetOrCreateBlockTableRecord(EntityController entityController, ObjectId entityId, CadPoint3D origin, CadVector3D normal)
        {
            Guard.ThrowIf.Precondition.Failed(!entityId.IsNull, $"{nameof(entityId)}.{nameof(entityId.IsNull)}");
            var databaseOpener = entityController.DatabaseOpener;
            var databaseProvider = entityController.DatabaseProvider;
            var openCadObjectService = entityController.OpenCadObjectService;
            var descriptorCadDb = GetProjectCadDatabase(databaseOpener, databaseProvider);

            // The block table is opened for write because a new record may be appended to it, and
            // the cookie is disposed when the method returns.
            using var blockTable = openCadObjectService.OpenBlockTableOrThrow(descriptorCadDb.ForReadonly(), OpenMode.ForWrite);
            var cadDbBlockTable = blockTable.Object;
            var blockTableRecordWithProjectionName = GetBlockTableRecordWithProjectionName(openCadObjectService, entityId, origin, normal);
            if (cadDbBlockTable.Has(blockTableRecordWithProjectionName))
            {
                var objectIdFromCache = cadDbBlockTable.GetAt(blockTableRecordWithProjectionName);
                return objectIdFromCache;
            }

            // The record is appended under the derived name before any calculation, so it has an
            // id to hand to the flatten service.
            using var projectionGraphicResult = CadPrimitivesFactory.CreateBlockTableRecord(cadDbBlockTable.NewBlockTableEntry<IDbBlockTableRecord>(), blockTableRecordWithProjectionName).Append().ToCookie();
            var flattenService = entityController.FlattenService;
            var result = projectionGraphicResult.Object.Id;
            // The flatten service gets the entity id and the new record's id, together with the
            // same origin and normal that went into the name.
            var projectionBuild = flattenService.TryCalculateHiddenEdges(origin, normal, entityId, result);
            // If the projection fails to build, the empty record is erased before this throws, so
            // the next request builds it again instead of taking the empty record as a cache hit.
            if (!projectionBuild)
                projectionGraphicResult.Object.Erase();

            Guard.ThrowIf.Postcondition.Failed(projectionBuild, "!projectionBuild");
            Guard.ThrowIf.Postcondition.Failed(!result.IsNull, $"{nameof(result)}.{nameof(result.IsNull)}");
            return result;
        }

        /// <summary>
        /// Gets the id of the project's in-memory database, created through the provider when
        /// needed, and opens it; throws if TryProvide reports failure.
        /// </summary>
        private CadDatabaseCookie GetProjectCadDatabase(DocManager databaseOpener, CadDatabaseProvider databaseProvider)
        {
            var databaseId = _projectDatabaseInMemoryProvider.GetOrCreateDatabase(databaseOpener);
            var databaseIsOpened = databaseProvider.TryProvide(databaseId, out var descriptorCadDb);
            Guard.ThrowIf.Postcondition.Failed(databaseIsOpened, $"{nameof(databaseIsOpened)}");
            return descriptorCadDb;
        }
        
        /// <summary>
        /// Name is the source block name followed by the six rounded values, each preceded by "$".
        /// Example: block "A", origin (1.26, 0, 0), normal (0, 0, 1) gives
        /// "A$1_2$0$0$0$0$1" after rounding 1.26 toward zero to 1.2.
        /// </summary>
        private static string GetBlockTableRecordWithProjectionName(OpenCadObjectService openCadObjectService, ObjectId entityId, CadPoint3D origin, CadVector3D normal)
        {
            // The entity is opened only to read its owning block id, and that block record only to
            // read its name; both are closed when the method returns.
            using var cadObject = openCadObjectService.OpenOrThrow<ICadDbEntity>(entityId, OpenMode.ForRead);
            var entityBlockId = cadObject.Object.BlockId();
            using var blockRecordCadObject = openCadObjectService.OpenOrThrow<IDbBlockTableRecord>(entityBlockId, OpenMode.ForRead);
            var blockTableRecordName = blockRecordCadObject.Object.Name;
            // MidpointRounding.ToZero truncates instead of rounding to nearest, so -1.29 becomes
            // -1.2 and the name part "-1_2".
            var originX = ToString(Math.Round(origin.X, OriginDigitsRound, MidpointRounding.ToZero));
            var originY = ToString(Math.Round(origin.Y, OriginDigitsRound, MidpointRounding.ToZero));
            var originZ = ToString(Math.Round(origin.Z, OriginDigitsRound, MidpointRounding.ToZero));
            var normalX = ToString(Math.Round(normal.X, NormalDigitsRound, MidpointRounding.ToZero));
            var normalY = ToString(Math.Round(normal.Y, NormalDigitsRound, MidpointRounding.ToZero));
            var normalZ = ToString(Math.Round(normal.Z, NormalDigitsRound, MidpointRounding.ToZero));
            return $"{blockTableRecordName}${originX}${originY}${originZ}${normalX}${normalY}${normalZ}";
            static string ToString(double value) =>  value.ToString(ValidBlockTableRecordSeparator);
        }
    }
}

/*
 * Keeps per-drawing line type ids that come from two sources, chosen by an attribute on each
 * LineType value: names loaded from a .lin file under the local app data folder, and ids returned
 * by a database method whose name the attribute gives. The constructor splits the attributed enum
 * values once into a list of file-loaded names and a dictionary of getters bound by reflection.
 * TryLoadLineTypes must succeed for a database before its file-loaded ids can be found. Until
 * then, or after UnloadLineTypes, GetLineTypeIdOrDefault falls back to a predefined getter or the
 * default id. Per-database state lives only in a concurrent dictionary keyed by database id.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.StructLinq;
using NonBlocking;
using System.Reflection;
using Eldeza.Application;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Drawing;
using Eldeza.Core.Container.Attributes;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Utils;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentLineTypeManager : IConcurrentLineTypeObjectIdProvider, IConcurrentLineTypeLoader
{
    /// <summary>
    /// Each value is the complete set of file-loaded ids for one database, built before it is
    /// stored and replaced whole on reload, so readers see either the old set or the new one.
    /// </summary>
    private readonly ConcurrentDictionary<CadDatabaseId, ConstantDictionary<LineType, ObjectId>> _loadedLineTypeIds =
        new();

    private readonly ConstantList<LineTypeToLoadFromFile> _lineTypesToLoadFromFile;

    private readonly ConstantDictionary<LineType, PredefinedLineTypeIdGetter> _predefinedLineTypeIdGetters;
    private readonly string _lineTypeFile;

    public ConcurrentLineTypeManager(IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        // A value whose source is neither File nor Cad ends up in neither collection, so a lookup
        // for it returns the default id.
        var attributedLineTypes = EnumUtils.GetValuesWithAttributeOrThrow<LineType, LineTypeSourceAttribute>()
            .ToConstantList();
        _lineTypesToLoadFromFile = GetLineTypesToLoadFromFile(attributedLineTypes);
        _predefinedLineTypeIdGetters = GetPredefinedLineTypeIdGetters(attributedLineTypes);
        _lineTypeFile = Path.Combine(applicationInformation.LocalAppDataFolder,
            "common",
            "Lines",
            "CW_Lines.lin");
    }

    /// <summary>
    /// The table is opened for reading, and the using keeps it open until the dictionary has been
    /// built from it.
    /// </summary>
    private ConstantDictionary<LineType, ObjectId> GetLoadedLineTypeIds(
        OpenCadObjectService openObjectService,
        CadDatabaseCookie database)
    {
        using var lineTypeTable = openObjectService.OpenLineTypeTableOrThrow(database, OpenMode.ForRead);
        var table = lineTypeTable.Object;
        // Every file line type is looked up by name, so this expects each one to have been loaded
        // by TryLoadLineTypes just before.
        return _lineTypesToLoadFromFile.ToConstantDictionary(lineType => lineType.LineType,
            lineType => table.GetAt(lineType.LineTypeName));
    }

    private static ConstantList<LineTypeToLoadFromFile> GetLineTypesToLoadFromFile(
        ConstantList<AttributedEnumValue<LineType, LineTypeSourceAttribute>> attributedLineTypes)
    {
        return attributedLineTypes.Where(value => value.Attribute.LineTypeSource == LineTypeSource.File)
            .Select(value => new LineTypeToLoadFromFile(value.Attribute.Name, value.Value))
            .ToConstantList();
    }

    private static ConstantDictionary<LineType, PredefinedLineTypeIdGetter> GetPredefinedLineTypeIdGetters(
        ConstantList<AttributedEnumValue<LineType, LineTypeSourceAttribute>> attributedLineTypes)
    {
        return attributedLineTypes
            .Where(value => value.Attribute.LineTypeSource == LineTypeSource.Cad)
            .ToConstantDictionary(value => value.Value, value => CreatePredefinedLineTypeIdGetter(value.Attribute.Name));
    }

    private static PredefinedLineTypeIdGetter CreatePredefinedLineTypeIdGetter(string databaseMethodName)
    {
        // The attribute name must match a public method of CadDatabaseReadonlyCookie. A wrong name
        // trips the null guard, and a wrong signature makes CreateDelegate throw, so either fault
        // surfaces when the manager is constructed.
        var methodInfo = typeof(CadDatabaseReadonlyCookie).GetMethod(databaseMethodName);
        Guard.ThrowIf.Variable.IsNull(methodInfo);
        return (PredefinedLineTypeIdGetter)methodInfo.CreateDelegate(typeof(PredefinedLineTypeIdGetter));
    }

    /// <summary>
    /// Loads the file's line types into the drawing and keeps their ids; false when the line type
    /// file is missing.
    /// </summary>
    public bool TryLoadLineTypes(CadDatabaseCookie database, OpenCadObjectService openObjectService)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        // A missing file returns false before anything is loaded, leaving any earlier id set for
        // this database in place.
        if (!File.Exists(_lineTypeFile)) return false;
        foreach (var lineType in _lineTypesToLoadFromFile)
        {
            // Each name is loaded separately from the same file.
            database.LoadLineTypeFile(lineType.LineTypeName, _lineTypeFile);
        }

        // Ids are read only after all loads have finished, and the indexer overwrites any earlier
        // set for the same database.
        _loadedLineTypeIds[database.Id] = GetLoadedLineTypeIds(openObjectService, database);
        return true;
    }

    /// <summary>
    /// A loaded line type's id, else the database's own id of a predefined line type, else the
    /// default id.
    /// </summary>
    public ObjectId GetLineTypeIdOrDefault(CadDatabaseCookie database, LineType lineType)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        // Example: a File-sourced line type asked for before TryLoadLineTypes misses here, has no
        // predefined getter, and yields the default id.
        if (_loadedLineTypeIds.TryGetValue(database.Id, out var lineTypeIds) &&
            lineTypeIds.TryGetValue(lineType, out var lineTypeId)) return lineTypeId;
        return _predefinedLineTypeIdGetters.TryGetValue(lineType, out var getter) ? getter(database) : default;
    }

    public void UnloadLineTypes(CadDatabaseId databaseId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);
        // Only the cached ids are dropped; the line types stay in the drawing.
        _loadedLineTypeIds.TryRemove(databaseId, out _);
    }

    /// <summary>
    /// Signature that each reflected database method must match, taking the database and returning
    /// a line type id.
    /// </summary>
    private delegate ObjectId PredefinedLineTypeIdGetter(CadDatabaseReadonlyCookie database);

    private readonly record struct LineTypeToLoadFromFile(string LineTypeName, LineType LineType);
}

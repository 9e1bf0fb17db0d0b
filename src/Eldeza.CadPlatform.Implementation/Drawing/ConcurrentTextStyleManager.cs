/*
 * Creates a fixed set of text styles in a drawing and caches their ids per database. The styles
 * come from TextStyle enum values, each carrying a style name and a font file name, and the font
 * files are resolved under a Fonts folder in local app data. CreateTextStyles must run for a
 * database before GetTextStyleIdOrDefault can return its style ids. Before that, or after
 * RemoveTextStyles, the database's current text style id is returned instead.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using NonBlocking;
using Eldeza.Application;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Drawing;
using Eldeza.Core.Container.Attributes;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Utils;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTextStyleManager : IConcurrentTextStyleCreator, IConcurrentTextStyleObjectIdProvider
{
    private readonly ConstantList<TextStyleInfo> _allTextStyles;

    private readonly string _fontsFolderPath;

    private readonly ConcurrentDictionary<CadDatabaseId, ConstantDictionary<TextStyle, ObjectId>> _textStyles = new();

    public ConcurrentTextStyleManager(IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        _fontsFolderPath = Path.Combine(applicationInformation.LocalAppDataFolder,
            "common",
            "Fonts");
        _allTextStyles = GetAllTextStyles();
    }

    private static ConstantList<TextStyleInfo> GetAllTextStyles()
    {
        return EnumUtils.GetValuesWithAttributeOrThrow<TextStyle, TextStyleNameAttribute>().ToConstantList(value =>
            new TextStyleInfo(value.Value, value.Attribute.TextStyleName, value.Attribute.TextStyleFileName));
    }

    public void CreateTextStyles(OpenCadObjectService openCadObjectService, CadDatabaseCookie database)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        var textStyles = ConstantDictionary.CreateBuilder<TextStyle, ObjectId>(0);
        // Each style opens and closes the table on its own call, so one failing style throws
        // before anything is cached for this database.
        foreach (var (textStyle, styleName, fileName) in _allTextStyles)
        {
            var fullFileName = Path.Combine(_fontsFolderPath, fileName);
            var textStyleId = CreateTextStyle(openCadObjectService, database, styleName, fullFileName);
            textStyles.Add(textStyle, textStyleId);
        }

        // TryAdd keeps the first set stored for a database id; a repeat call still creates any
        // missing styles, but its ids are discarded if an entry already exists.
        _textStyles.TryAdd(database.Id, textStyles.MoveToConstant());
    }

    public void RemoveTextStyles(CadDatabaseId databaseId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);
        // Only the cached ids are dropped; the styles stay in the drawing.
        _textStyles.TryRemove(databaseId, out _);
    }

    /// <summary>
    /// Returns the id of the named style, adding it to the table when it is absent.
    /// </summary>
    private static ObjectId CreateTextStyle(
        OpenCadObjectService openCadObjectService,
        CadDatabaseCookie database,
        string textStyleName,
        string textStyleFileName
    )
    {
        using var textStyleTable = openCadObjectService.OpenTextStyleTableOrThrow(database, OpenMode.ForWrite);
        var table = textStyleTable.Object;
        // An existing style of the same name is returned as it is, so its font file is not changed
        // to the configured path.
        if (table.Has(textStyleName)) return table.GetAt(textStyleName);
        using var textStyleTableRecord =
            CadPrimitivesFactory.CreateTextStyleTableRecord(table.NewSymbolTableEntry<IDbTextStyleTableRecord>(), textStyleName).Append()
                .ToCookie();
        var record = textStyleTableRecord.Object;
        // The font path is set only on a newly appended record.
        record.FileName = textStyleFileName;
        return record.ObjectId;
    }

    public ObjectId GetTextStyleIdOrDefault(CadDatabaseCookie database, TextStyle textStyle)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        if (_textStyles.TryGetValue(database.Id, out var textStyles) &&
            textStyles.TryGetValue(textStyle, out var textStyleId)) return textStyleId;
        // With no cached entry, the current style is returned rather than a default id.
        return database.GetCurrentTextStyleId();
    }

    private readonly record struct TextStyleInfo(TextStyle TextStyle, string StyleName, string FileName);
}

/*
 * Adds the application's text styles to a CAD database and skips any that already exist. The style
 * names and font file names are read once from the TextStyle enum attributes and kept for the
 * application scope. Each call to CreateTextStyles builds a full font path under the local fonts
 * folder and creates one text style table record for each missing name. Calling it again on the
 * same database leaves the existing styles untouched, so attaching the database again does no
 * harm.
 */
using System.IO;
using System.Linq;
using Eldeza.Application;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Drawing;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Utils;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTextStyleCreator : IConcurrentTextStyleCreator
{
    /// <summary>
    /// Pairs a style name with its font file name, which is relative to the fonts folder.
    /// </summary>
    private readonly record struct TextStyleInfo(
        string StyleName,
        string FileName);

    private readonly string _fontsFolderPath;
    private readonly ConstantList<TextStyleInfo> _allTextStyles;

    public ConcurrentTextStyleCreator(IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);

        // Fonts are looked up under the local app data folder, in common\Fonts.
        _fontsFolderPath = Path.Combine(applicationInformation.LocalAppDataFolder,
                                        "common",
                                        "Fonts");

        _allTextStyles = GetAllTextStyles();
    }

    private static ConstantList<TextStyleInfo> GetAllTextStyles()
    {
        return EnumUtils.GetValuesWithAttributeOrThrow<TextStyle, TextStyleNameAttribute>()
                        .Select(value => new TextStyleInfo(value.Attribute.TextStyleName,
                                                           value.Attribute.TextStyleFileName))
                        .ToConstantList();
    }

    public void CreateTextStyles(OpenCadObjectService openCadObjectService,
                                 CadDatabaseCookie database)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        foreach (var (textStyleName, textStyleFileName) in _allTextStyles)
        {
            // If an attribute's file name is already an absolute path, Path.Combine returns it
            // unchanged instead of joining it to the fonts folder.
            var textStyleFilePath = Path.Combine(_fontsFolderPath, textStyleFileName);

            CreateTextStyle(openCadObjectService,
                            database,
                            textStyleName,
                            textStyleFilePath);
        }
    }

    /// <summary>
    /// Despite its name, textStyleFileName receives the full font path built by CreateTextStyles.
    /// </summary>
    private static void CreateTextStyle(OpenCadObjectService openCadObjectService,
                                        CadDatabaseCookie database,
                                        string textStyleName,
                                        string textStyleFileName)
    {
        using var textStyleTable = openCadObjectService.OpenTextStyleTableOrThrow(database,
                                                                                   OpenMode.ForWrite);

        var table = textStyleTable.Object;

        // An existing style with this name is kept as it is, so a style already in the drawing
        // keeps its own font file.
        if (table.Has(textStyleName))
        {
            return;
        }

        // The new record is appended to the table before its file name is set. The cookie is
        // disposed at the end of the method, after the assignment.
        using var textStyle = CadPrimitivesFactory.CreateTextStyleTableRecord(table.NewSymbolTableEntry<IDbTextStyleTableRecord>(),
                                                                               textStyleName)
                                                  .Append()
                                                  .ToCookie();

        textStyle.Object.FileName = textStyleFileName;
    }
}

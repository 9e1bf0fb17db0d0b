/*
 * Checks the line type and text style converters against a document the host opens and the
 * document reactors fill. CreateDocument raises DocumentCreated on every registered document
 * reactor. It then creates a short-lived lifetime that hands out a DrawingConverters as the entity
 * database provider and builds DrawingConvertersCatcher. The catcher's constructor receives the
 * converters for that database and stores them on the DrawingConverters. The line type tests write
 * or omit a .lin file in the common Lines folder before the application starts.
 */
using System;
using System.IO;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.CadPlatform.Drawing;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadPlatform.Implementation's line type and text style managers, filled by their document reactors when the host
/// creates a document, answer Eldeza.CadPlatform's converters.
/// </summary>
public sealed class CadPlatformDrawingTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Created_document_gets_the_file_line_types_and_the_converter_gives_their_ids()
    {
        // The file must be in place before the application starts.
        var lines = Path.Combine(new Eldeza.Application.ApplicationInformation(_dataFolder).LocalAppDataFolder, "common", "Lines");
        Directory.CreateDirectory(lines);
        // Three line types, each given as a name line followed by its pattern line.
        File.WriteAllLines(Path.Combine(lines, "CW_Lines.lin"), ["*CW_Dashed,__ __", "A,5,-2", "*CW_ChainThin,_ . _", "A,5,-1,0,-1", "*CW_ChainThick,_ . _", "A,9,-1,0,-1"]);
        using var application = new StartedApplication(_dataFolder);
        var (document, converters) = CreateDocument(application);
        var table = CadDatabase.Of(document.DatabaseId).Get<DbLineTypeTable>(CadDatabase.Of(document.DatabaseId).LineTypeTableId);

        // DashedLine maps to the file's CW_Dashed record, while Continuous maps to the drawing's
        // own Continuous record.
        Assert.Equal(table.GetAt("CW_Dashed", false), converters.LineTypes.Convert(converters, LineType.DashedLine));
        Assert.Equal(table.GetAt("Continuous", false), converters.LineTypes.Convert(converters, LineType.Continuous));
    }

    [Fact]
    public void Without_the_line_type_file_a_file_line_type_converts_to_the_default_id()
    {
        using var application = new StartedApplication(_dataFolder);
        var (_, converters) = CreateDocument(application);

        // With no file there is no CW_Dashed record, so the conversion gives the default id.
        Assert.Equal(default, converters.LineTypes.Convert(converters, LineType.DashedLine));
    }

    [Fact]
    public void Created_document_gets_the_text_styles_with_their_fonts_and_the_converter_gives_their_ids()
    {
        using var application = new StartedApplication(_dataFolder);
        var (document, converters) = CreateDocument(application);

        // Gost2304 gives the id of a text style record in the document's database, with the name
        // and font file checked below.
        var id = converters.TextStyles.Convert(converters, TextStyle.Gost2304);

        var style = CadDatabase.Of(document.DatabaseId).Get<DbTextStyleTableRecord>(id);
        var fonts = Path.Combine(new Eldeza.Application.ApplicationInformation(_dataFolder).LocalAppDataFolder, "common", "Fonts");
        Assert.Equal("GOST 2.304", style.Name);
        Assert.Equal(Path.Combine(fonts, "cw_gost_2304.shx"), style.FileName);
        // The common Fonts folder must be among the host's support file search paths.
        Assert.Contains(fonts, application.Host.EnvironmentVariablesManager.SupportFileSearchPaths);
    }

    private static (CadDocumentCookie, DrawingConverters) CreateDocument(StartedApplication application)
    {
        var document = application.Host.DocManager.Open("drawing.dwg");
        // DocumentCreated is raised by hand on each registered reactor. This is what fills the
        // line type and text style managers for the drawing.
        foreach (var reactor in application.Host.DocManagerReactorRegistrator.Reactors)
        {
            reactor.DocumentCreated(application.Host.CreateEnvironment(), document);
        }

        var converters = new DrawingConverters(document.Database);
        // The test relies on the catcher being built while this lifetime is created, since nothing
        // resolves it afterwards.
        using var _ = application.CreateLifetime(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IDllMainLifetimeTag>(converters),
            new SingletonRegistration<IDllMainLifetimeTag>(typeof(DrawingConvertersCatcher), isDefault: true)));
        return (document, converters);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

/// <summary>
/// The provider returns the database it was created with. Its converter properties stay null until
/// the catcher sets them.
/// </summary>
internal sealed class DrawingConverters(CadDatabaseCookie database) : IEntityDatabaseProvider
{
    public IConcurrentLineTypeToObjectIdConverter LineTypes { get; set; } = null!;

    public IConcurrentTextStyleToObjectIdConverter TextStyles { get; set; } = null!;

    public CadDatabaseCookie GetDatabase() => database;
}

internal sealed class DrawingConvertersCatcher
{
    /// <summary>
    /// The provider is cast back to DrawingConverters, so any other resolved provider throws an
    /// InvalidCastException here.
    /// </summary>
    public DrawingConvertersCatcher(IEntityDatabaseProvider provider, IConcurrentLineTypeToObjectIdConverter lineTypes, IConcurrentTextStyleToObjectIdConverter textStyles)
    {
        var sink = (DrawingConverters)provider;
        sink.LineTypes = lineTypes;
        sink.TextStyles = textStyles;
    }
}

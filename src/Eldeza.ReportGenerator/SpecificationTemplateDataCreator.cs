/*
 * Supplies the TemplateData for one fixed Word template. Its path is built once from the
 * application's local data folder. Each Create call returns a fresh dictionary of nine custom
 * property names, all set to empty strings. Whether the file exists is not checked here.
 */
using System.Collections.Generic;
using System.IO;
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Создает данные шаблона для описания программы
/// </summary>
[InstancePerRequest(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class SpecificationTemplateDataCreator : ISpecificationTemplateDataCreator
{
    private readonly string _templatesFolder;
    private const string Name = @"A4(210x297)_form5.dotx";

    /// <summary>
    /// Создает объект <see cref="SpecificationTemplateDataCreator" /> .
    /// </summary>
    public SpecificationTemplateDataCreator(IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);

        // For a local data folder X, the templates folder is X combined with DocumentTemplates.
        // Create then appends the template file name using the platform's separator.
        _templatesFolder = Path.Combine(applicationInformation.LocalAppDataFolder, @"DocumentTemplates");
    }

    /// <inheritdoc />
    public TemplateData Create()
    {
        string fileName = Path.Combine(_templatesFolder, Name);

        // A new dictionary per call lets callers fill in values without affecting later calls. The
        // initializer calls Add, so a repeated key would throw at runtime.
        Dictionary<string, string> customProperties = new()
                                                 {
                                                     {
                                                         "DOCUMENT_NUMBER", string.Empty
                                                     },
                                                     {
                                                         "DEVELOPER", string.Empty
                                                     },
                                                     {
                                                         "CHECK", string.Empty
                                                     },
                                                     {
                                                         "DEP_MNG", string.Empty
                                                     },
                                                     {
                                                         "NCONTROL", string.Empty
                                                     },
                                                     {
                                                         "DOCUMENT_TITLE", string.Empty
                                                     },
                                                     {
                                                         "PS", string.Empty
                                                     },
                                                     {
                                                         "DOCUMENT_PAGE", string.Empty
                                                     },
                                                     {
                                                         "EXECUTOR_NAME", string.Empty
                                                     }
                                                 };

        // Each name is replaced both in matching DOCPROPERTY fields and wherever it occurs as
        // plain text in body, header and footer paragraphs. A short name such as PS is therefore
        // replaced inside longer words too, and with the empty defaults those places are cleared.
        return new TemplateData(fileName, customProperties);
    }
}

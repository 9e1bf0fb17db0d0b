/*
 * A graphic importer lists its supported extensions, which are marked non-localizable, and a
 * filter message. It asynchronously imports a transformed graphic from a named file.
 */
using System.Collections.Generic;
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

public interface IGraphicImporter
{
    [System.ComponentModel.Localizable(false)]
    IReadOnlyList<string> SupportedExtensions { get; }

    string FilterMessage { get; }

    CadTask<GraphicImportResult> ImportTransformedGraphic(
        CadCommandEnvironmentProvider provider,
        string fileName);
}

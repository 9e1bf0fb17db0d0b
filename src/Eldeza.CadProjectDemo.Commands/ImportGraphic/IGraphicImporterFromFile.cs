/*
 * Imports graphics from files asynchronously and returns the results keyed by string. A flag
 * selects multiple-file import.
 */
using System.Collections.Generic;
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

public interface IGraphicImporterFromFile
{
    CadTask<IReadOnlyDictionary<string, GraphicImportResult>> Import(
        CadCommandEnvironmentProvider provider,
        bool isMultipleImport);
}

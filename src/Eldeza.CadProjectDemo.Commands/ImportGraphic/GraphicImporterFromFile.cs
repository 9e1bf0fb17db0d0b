/*
 * Lets the user pick graphic files and dispatches each one to the registered importer for its
 * extension. The constructor builds an extension-to-importer map once and derives the dialog
 * filter from it. Import shows the dialog and imports the selected files one after another. It
 * returns results keyed by file name without extension. Missing files and unknown extensions are
 * printed through the input manager and skipped, and a cancelled dialog gives an empty dictionary.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.DialogExtensions;
using Prisarix.Common.Guard;
using Ookii.Dialogs.Wpf;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    public sealed class GraphicImporterFromFile : IGraphicImporterFromFile
    {
        private readonly IModalWindowService _modalWindowService;
        private readonly IReadOnlyDictionary<string, IGraphicImporter> _importersMap;
        private readonly string _filter;

        public GraphicImporterFromFile(
            IReadOnlyList<IGraphicImporter> importers,
            IModalWindowService modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(importers, nameof(importers));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

            // Dictionary.Add throws if two importers declare the same extension, so such a
            // conflict fails at construction; keys are compared case-sensitively and lookups use
            // lower-cased extensions.
            Dictionary<string, IGraphicImporter> map = new ();
            foreach (var importer in importers)
                foreach (var extension in importer.SupportedExtensions)
                    map.Add(extension, importer);

            _modalWindowService = modalWindowService;
            _importersMap = map;
            // CreateFilter reads _importersMap, so it must run after the map is assigned.
            _filter = CreateFilter();
        }

        public async CadTask<IReadOnlyDictionary<string, GraphicImportResult>> Import(
            CadCommandEnvironmentProvider provider,
            bool isMultipleImport)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

            var dialog = new VistaOpenFileDialog
            {
                Filter = _filter,
                Multiselect = isMultipleImport
            };

            // The dialog result is a nullable bool; both false and null count as cancel and return
            // an empty dictionary.
            if (!_modalWindowService.ShowDialogOnOwner(dialog) ?? true)
                return new Dictionary<string, GraphicImportResult>();

            var collection = new Dictionary<string, GraphicImportResult>();
            foreach (var file in dialog.GetSelectedFilesDescriptors())
            {
                if (!file.FileExists)
                {
                    provider.CadEnvironment.InputManager.Print(
                        Eldeza.CommonFileUtils.Resources.Strings.FileNotExistsOrPathIsTooLong(file.Path));

                    continue;
                }

                var path = file.Path;
                // Lower-casing lets "PART.3DS" find the ".3ds" entry.
                var extension = Path.GetExtension(path).ToLower();

                var fileName = Path.GetFileNameWithoutExtension(path);
                // A repeated name is only reported; the later file then overwrites the earlier
                // entry, so a/part.dwg and b/part.3ds keep only the second.
                if (collection.ContainsKey(fileName))
                {
                    provider.CadEnvironment.InputManager.Print(
                        Resources.Strings.FilesWithSameNamesFound(fileName));
                }

                if (!_importersMap.TryGetValue(extension, out var importer))
                {
                    provider.CadEnvironment.InputManager.Print(
                        Resources.Strings.IncorrectFileExtension(extension));
                    continue;
                }

                // Each file is awaited before the next starts, so imports never overlap.
                var result = await importer.ImportTransformedGraphic(provider, path);
                collection[fileName] = result;
            }

            return collection;
        }

        [Localizable(false)]
        private string CreateFilter()
        {
            // Distinct is needed because an importer appears once per extension in the map. With
            // two importers the result reads "All… (*.3ds;*.dwg)|*.3ds;*.dwg|3DS…
            // (*.3ds)|*.3ds|DWG… (*.dwg)|*.dwg". The per-importer entries follow the map's
            // enumeration order.
            var allRecognizedPatterns = new List<string>();
            var messages = new List<string>();

            foreach (var importer in _importersMap.Values.Distinct())
            {
                var patterns = importer.SupportedExtensions
                    .Select(e => "*" + e)
                    .ToList();

                allRecognizedPatterns.AddRange(patterns);

                var message = string.Join(';', patterns);
                messages.Add($"{importer.FilterMessage} ({message})|{message}");
            }

            var patternsMessage = string.Join(';', allRecognizedPatterns);

            // The combined pattern list goes first, ahead of the per-importer entries.
            messages.Insert(0, $"{Strings.AllGraphicFiles} ({patternsMessage})|{patternsMessage}");
            var finalMessage = string.Join('|', messages);
            return finalMessage;
        }
    }
}

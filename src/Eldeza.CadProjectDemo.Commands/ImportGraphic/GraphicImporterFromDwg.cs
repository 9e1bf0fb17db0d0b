/*
 * Imports a .dwg file as static meshes plus parametric models. The work runs synchronously, and
 * its result is wrapped in a completed CadTask. ExtractMeshes reuses the database of a document
 * already open in the session under the same file name. Otherwise it reads the file into a
 * temporary database that is disposed after extraction; a failed read shows an error box and
 * returns empty lists. Extract lists the model-space entity ids and passes them to
 * ParametricGraphicImporter for the parametric models. It then facets the entity ids that call
 * reports through its out parameter into meshes, using short-lived faceter settings.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Container;
using Eldeza.Core.Wpf;
using static Eldeza.Import.Commands.AddTransformedMeshesCommand;
using Eldeza.Mesh;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CadInterop = Prisarix.CadInterop;
using IFaceterSettings = Prisarix.CadInterop.Services.IFaceterSettings;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic
{
    [GraphicImporter]
    public sealed class GraphicImporterFromDwg : GraphicImporterBase
    {
        private readonly IConcurrentDwgExtractor _dwgExtractor;
        private readonly IModalWindowService _modalWindowService;
        /// <summary>
        /// Produces one faceter settings object per Extract call, bound to a lifetime from
        /// _lifetime that ends once those entities are faceted.
        /// </summary>
        private readonly IFactory<IFaceterSettings> _faceterSettingsFactory;
        private readonly ILifetime _lifetime;

        [Localizable(false)]
        private static readonly string[] ListOfSupportedExtensions = {
            ".dwg"
        };

        public GraphicImporterFromDwg(
            IConcurrentDwgExtractor dwgExtractor,
            IModalWindowService modalWindowService,
            IFactory<IFaceterSettings> faceterSettingsFactory,
            ILifetime lifetime) : base(modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(dwgExtractor, nameof(dwgExtractor));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(faceterSettingsFactory, nameof(faceterSettingsFactory));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

            _dwgExtractor = dwgExtractor;
            _modalWindowService = modalWindowService;
            _faceterSettingsFactory = faceterSettingsFactory;
            _lifetime = lifetime;
        }

        public override IReadOnlyList<string> SupportedExtensions => ListOfSupportedExtensions;

        public override string FilterMessage => Resources.Strings.DwgFilesFilter;

        protected override bool IsTranslationNeeded => true;

        protected override CadTask<GraphicImportResult> ImportGraphic(CadCommandEnvironmentProvider provider, string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

            // No exception handling happens here, so anything thrown during extraction leaves this
            // method directly instead of becoming an empty result.
            return CadTask.FromResult(ImportStaticAndParametricGraphic(
                fileName,
                provider.CadEnvironment));
        }

        private GraphicImportResult ImportStaticAndParametricGraphic(
            string fileName,
            CadEnvironment environment)
        {
            var (meshes, parametricModels) = ExtractMeshes(
                fileName,
                environment.DocManager,
                environment.OpenCadObjectService,
                environment.EntityToMeshConverter,
                environment.Mc3DPartsManipulator);

            // An empty mesh list maps to the shared empty view; otherwise each mesh is converted
            // in order by MeshConverter.Convert.
            var graphicView = meshes.IsEmpty()
                ? TransformedGraphicView.Empty
                : new(meshes.Select(MeshConverter.Convert).ToList());

            // Parametric models are returned even when there is no static geometry.
            return new(graphicView, parametricModels);
        }

        private (IReadOnlyList<CadInterop.Objects.Primitives.Mesh> staticGeometry,
            IReadOnlyList<ParametricModel> parametricModels)
            ExtractMeshes(
                string fileName,
                DocManager docManager,
                OpenCadObjectService openService,
                EntityToMeshConverter entityToMeshConverter,
                Mc3DPartsManipulator partsManipulator)
        {
            // File names are compared as strings ignoring case, so the same file reached through a
            // differently written path is not matched and gets read again.
            var openedDocument = docManager.GetDocuments()
                .FirstOrDefault(d => d.FileName.Equals(fileName,
                    StringComparison.OrdinalIgnoreCase));

            if (openedDocument != null)
            {
                var database = openedDocument.Database;
                return Extract(
                    openService,
                    entityToMeshConverter,
                    partsManipulator,
                    database);
            }

            // A read failure is reported to the user and returns two empty lists, not an
            // exception.
            if (!docManager.TryReadDatabase(
                    fileName,
                    out var temporaryDatabase))
            {
                _modalWindowService.ShowMessageBox(
                    Resources.Strings.FailedToOpenDWG,
                    Resources.Strings.Error);

                return (Array.Empty<CadInterop.Objects.Primitives.Mesh>(),
                    Array.Empty<ParametricModel>());
            }

            // Extract has fully built its mesh list before this using disposes the temporary
            // database.
            using (temporaryDatabase)
            {
                var database = temporaryDatabase.Get();

                return Extract(
                    openService,
                    entityToMeshConverter,
                    partsManipulator,
                    database);
            }
        }

        private (IReadOnlyList<CadInterop.Objects.Primitives.Mesh> staticGeometry,
            IReadOnlyList<ParametricModel> parametricModels)
            Extract(
                OpenCadObjectService openService,
                EntityToMeshConverter entityToMeshConverter,
                Mc3DPartsManipulator partsManipulator,
                CadDatabaseReadonlyCookie database)
        {
            // Both cookies stay open until Extract returns and are disposed in reverse order,
            // model space first.
            using var blockTableCookie = openService.OpenBlockTableOrThrow(database);
            using var modelSpaceCookie = openService.OpenModelSpaceOrThrow(blockTableCookie.Object);
            // The ids are collected into a list so the same set is handed to the parametric
            // importer.
            var entityIds = modelSpaceCookie.Object.NewIterator().ToList();

            // Along with the models, this call fills parametricEntities, the only ids faceted
            // below.
            var parametricModels = ParametricGraphicImporter.ExtractParametricGraphics(
                    partsManipulator,
                    entityIds,
                    out var parametricEntities);

            {
                // The settings live only inside this block; the lifetime ends after the loop
                // finishes.
                using var faceterSettingsLifetime = _lifetime.CreateLifetime();
                var faceterSettings = _faceterSettingsFactory.Create(faceterSettingsLifetime);

                var staticGeometry = new List<CadInterop.Objects.Primitives.Mesh>();

                foreach (var id in parametricEntities)
                {
                    // Ids that cannot be opened are skipped without any message.
                    if (!openService.TryOpen(id, out CadInterop.Objects.ICadDbEntity entity))
                        continue;

                    // The cookie releases the opened entity at the end of each loop pass.
                    using var _ = entity.ToCookie();
                    // One entity may yield zero or more meshes, appended in entity order.
                    var meshes1 = _dwgExtractor.Extract(
                        entityToMeshConverter,
                        entity,
                        faceterSettings);

                    staticGeometry.AddRange(meshes1);
                }

                return (staticGeometry, parametricModels);
            }
        }
    }
}

/*
 * Collects the ids of product instances visible in a document's model space. It opens the block
 * table and model space of the document's database, and looks at each model space object that has
 * a product instance view representation. Unless that root is culled by its custom filter, it
 * walks the root and its visible nested product instance representations depth first with an
 * explicit stack. Each id not culled goes into a constant set that is returned to the caller.
 */
using System.Collections.Generic;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.ImportToProject.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Holds only the environment provider and the document; every call reads the model space afresh.
/// </summary>
internal sealed class VisibleProductInstancesSelector : IVisibleProductInstancesSelector {
    private readonly CadCommandEnvironmentProvider _provider;
    private readonly CadDocumentCookie _document;

    public VisibleProductInstancesSelector(
        CadCommandEnvironmentProvider provider,
        CadDocumentCookie document
    ) {
        global::Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        global::Guard.ThrowIf.Argument.IsNull(document, nameof(document));

        _provider = provider;
        _document = document;
    }

    public ConstantSet<InstanceId> GetVisibleProductInstancesIds() {
        var readonlyDbCookie = _document.Database;
        var openCadObjectService = _provider.CadEnvironment.OpenCadObjectService;
        // The using declarations keep both cookies open until the method returns. The lazy nested
        // walk is fully consumed by AddRange inside the loop, so all reads happen while the model
        // space is still open.
        using var blockTableCookie = openCadObjectService.OpenBlockTableOrThrow(readonlyDbCookie);
        using var modelSpaceCookie = openCadObjectService.OpenModelSpaceOrThrow(blockTableCookie.Object);

        var instanceIds = ConstantSet.CreateBuilder<InstanceId>();
        // Objects without a product instance view representation are skipped. A root culled by its
        // custom filter is skipped together with all its nested instances.
        foreach (var objectId in modelSpaceCookie.Object) {
            if (!openCadObjectService.TryGetViewRepresentation<ProductInstanceViewRepresentation>(
                    objectId,
                    out var productInstanceViewRepresentation)) {
                continue;
            }

            if (productInstanceViewRepresentation.ShouldCullByCustomFilter()) {
                continue;
            }

            // AddRange enumerates the lazy walk right away, adding the root and its descendants
            // that pass the filter.
            instanceIds.AddRange(GetNestedVisibleProductInstancesIds(productInstanceViewRepresentation));
        }

        return instanceIds.MoveToConstant();
    }

    /// <summary>
    /// Depth-first walk without recursion: pop one representation, yield its id if it is not
    /// culled, then push its nested product representations. Example: root R with nested A (culled)
    /// and B, where A holds C, gives R, B and C, since A's children are still pushed.
    /// </summary>
    private static IEnumerable<InstanceId> GetNestedVisibleProductInstancesIds(
        ProductInstanceViewRepresentation rootViewRepresentation
    ) {
        var productInstanceViewRepresentations = new Stack<ProductInstanceViewRepresentation>();
        productInstanceViewRepresentations.Push(rootViewRepresentation);

        while (!productInstanceViewRepresentations.IsEmpty()) {
            var currentProductInstanceViewRepresentation = productInstanceViewRepresentations.Pop();

            // The root was already checked by the caller, so this test matters only for nested
            // representations. A culled one still has its children visited.
            if (!currentProductInstanceViewRepresentation.ShouldCullByCustomFilter()) {
                yield return currentProductInstanceViewRepresentation.Id.AsUntyped();
            }

            // Children are pushed after the current one is popped, so they are visited in reverse
            // order. The order does not matter because results go into a set.
            AddNestedViewRepresentationsToStack(productInstanceViewRepresentations, currentProductInstanceViewRepresentation);
        }
    }

    private static void AddNestedViewRepresentationsToStack(
        Stack<ProductInstanceViewRepresentation> productInstanceViewRepresentations,
        ProductInstanceViewRepresentation productInstanceViewRepresentation
    ) {
        // The enumerator is disposed by the using declaration when the loop ends.
        using var nestedRepresentations = productInstanceViewRepresentation.GetVisibleNestedViewRepresentations().GetEnumerator();

        while (nestedRepresentations.MoveNext()) {
            // Only product instance representations are pushed. Other nested representations, and
            // anything beneath them, are never reached by this walk.
            if (nestedRepresentations.Current is not ProductInstanceViewRepresentation nestedInstanceRepresentation) {
                continue;
            }

            productInstanceViewRepresentations.Push(nestedInstanceRepresentation);
        }
    }
}

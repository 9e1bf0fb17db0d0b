/*
 * Adapts the untyped initializer contract to a typed one: it gets a partially editable TFacade
 * view of the family and passes it to the wrapped TInitializer.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class PredefinedFamilyInitializerAdapter<TFacade, TInitializer>
    : IPredefinedFamilyInitializerAdapter
    where TFacade : class, IPredefinedFamilyFacade
    where TInitializer : IPredefinedFamilyInitializer<TFacade>
{
    private readonly TInitializer _initializer;

    public PredefinedFamilyInitializerAdapter(TInitializer initializer)
    {
        ThrowIf.Argument.IsNull(initializer, nameof(initializer));

        _initializer = initializer;
    }

    public void Initialize(IPredefinedFamily family, ISet<DataFieldId>? fieldsToInitialize = null)
    {
        ThrowIf.Argument.IsNull(family, nameof(family));

        // The optional set of fields is handed to AsPartialEditable exactly as given, including
        // null.
        var facade = family.AsPartialEditable<TFacade>(fieldsToInitialize);
        _initializer.Initialize(facade);
    }
}

#nullable enable
#nullable enable
#nullable enable
#nullable enable

using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectCreators;
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.CadPlatform.CadTransactions;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional.Kinds.Option;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Exceptions;
using Prisarix.CadInterop.Objects.CustomObjects.CadDbEntityBase;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging.Extensions;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

/// <summary>
/// One instance per request inside a project lifetime scope; it keeps the view id for the caller's
/// view and reads from the shared concurrent view data cache.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FakeObjectTransformer : IFakeObjectTransformer {
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
    private readonly ViewId _viewId;

    /// <summary>
    /// The cache must not be null; the view id is a value and is stored as given.
    /// </summary>
    public FakeObjectTransformer(IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache, ViewId viewId) {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataCache);

        _dwgViewDataCache = dwgViewDataCache;
        _viewId = viewId;
    }
}

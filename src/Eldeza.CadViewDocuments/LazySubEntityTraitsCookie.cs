using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Lazily creates an <see cref="GiSubEntityTraitsCookie"/> only when a setting is actually
/// applied. When no setting is applied, no cookie is ever built, while one that was already
/// built is always disposed, leaving the scope balanced.
/// </summary>
internal ref struct LazySubEntityTraitsCookie
{
    private readonly IGiSubEntityTraits _subEntityTraits;
    /// <summary>
    /// It stays default until the first setter runs; Dispose checks _hasValue before touching it.
    /// </summary>
    private GiSubEntityTraitsCookie _entityTraitsCookie;
    private bool _hasValue;
    private bool _disposed;

    public LazySubEntityTraitsCookie(IGiSubEntityTraits subEntityTraits)
    {
        Guard.ThrowIf.Argument.IsNull(subEntityTraits);
        _subEntityTraits = subEntityTraits;
        _entityTraitsCookie = default;
        _hasValue = false;
        _disposed = false;
    }

    /// <summary>Sets the layer, creating the cookie on first use.</summary>
    public void SetLayer(ObjectId layerId)
    {
        EnsureCookieCreated();
        _entityTraitsCookie.SetLayer(layerId);
    }

    private void EnsureCookieCreated()
    {
        if (_hasValue)
        {
            return;
        }
        // NewTraits is called at most once per scope, so repeated setters share one cookie.
        _entityTraitsCookie = _subEntityTraits.NewTraits();
        _hasValue = true;
    }

    public void Dispose()
    {
        // A second Dispose call does nothing, and if no setter ever ran, no cookie is created just
        // to dispose it.
        if (!_disposed && _hasValue)
        {
            _entityTraitsCookie.Dispose();
        }
        _disposed = true;
    }
}

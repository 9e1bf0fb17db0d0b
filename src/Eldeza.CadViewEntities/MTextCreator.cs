using Eldeza.CadPlatform.Drawing;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Factory methods for MText.<br/>
/// Use this for creation of all MText entities.
/// </summary>
public readonly ref struct MTextCreator
{
    /// <summary>
    /// Wraps a base creator so that callers go through a single entry point. The base must not be
    /// null.
    /// </summary>
    public MTextCreator(MTextCreatorBase mTextCreatorBase)
    {
        Guard.ThrowIf.Argument.IsNull(mTextCreatorBase);
        _mTextCreatorBase = mTextCreatorBase;
    }

    /// <summary>
    /// Create new MText on the top level of database. Can fail (return null).
    /// </summary>
    /// <param name="textData">The information needed for creating MText</param>
    public IMText? TryCreate(MTextData textData)
    {
        Guard.ThrowIf.Argument.IsNull(textData);

        return _mTextCreatorBase.TryCreate(textData);
    }

    private readonly MTextCreatorBase _mTextCreatorBase;
}

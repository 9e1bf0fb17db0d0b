/*
 * Memoising base for building transfer objects from IFC objects. Objects that are equal under the
 * key comparer are built only once. Each built object receives an index equal to its position in
 * TransferObjects, and ObjectIndices maps keys to those positions. Derived classes supply only
 * Build.
 */
using System.Collections;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.IfcImportTool.Xbim5;

internal abstract class IfcTransferObjectBuilder<TIfcObject, TIfcKey, TTransferObject> where TIfcObject : TIfcKey
{
    private readonly Dictionary<TIfcKey, int> _builtObjects;
    private readonly List<TTransferObject> _transferObjects = new();

    #region Constructor

    protected IfcTransferObjectBuilder(IEqualityComparer<TIfcKey>? comparer = null)
    {
        _builtObjects = new(comparer);
    }

    #endregion

    #region Properties

    public IReadOnlyList<TTransferObject> TransferObjects => _transferObjects;
    
    /// <summary>
    /// Maps each built key to its position in TransferObjects.
    /// </summary>
    public ReadOnlyDictionary<TIfcKey, int> ObjectIndices => (ReadOnlyDictionary<TIfcKey, int>)_builtObjects;

    #endregion

    #region Methods

    public TTransferObject BuildObject(TIfcObject ifcObject)
    {
        Guard.ThrowIf.Argument.IsNull(ifcObject, nameof(ifcObject));
        Guard.ThrowIf.Argument.IsNull(ifcObject, nameof(ifcObject));

        // An object equal under the comparer to one already built returns the first build result,
        // and Build is not called again.
        if (_builtObjects.TryGetValue(ifcObject, out var builtObjectIndex))
            return _transferObjects[builtObjectIndex];

        // The index is taken before Build runs, so it equals the position the new object takes in
        // _transferObjects. If Build throws, nothing is recorded.
        builtObjectIndex = _builtObjects.Count;
        var builtObject = Build(ifcObject);
        _transferObjects.Add(builtObject);
        _builtObjects.Add(ifcObject, builtObjectIndex);

        return builtObject;
    }

    #endregion

    #region Abstract methods

    protected abstract TTransferObject Build(TIfcObject ifcObject);

    #endregion
}

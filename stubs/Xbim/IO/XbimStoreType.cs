// Stand-in for Xbim.IO (Xbim toolkit, not served): where a model is kept.
namespace Xbim.IO
{
    public enum XbimStoreType
    {
        InMemoryModel,
        EsentDatabase
    }
}

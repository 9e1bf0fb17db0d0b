/*
 * Defines one generic query that returns a read-only list of TService instances, keyed by an
 * attribute type.
 */
namespace Eldeza.Core.Container
{
    public interface IAttributedInstanceFactory
    {
        System.Collections.Generic.IReadOnlyList<TService> GetInstances<TService, TAttribute>() where TService : class where TAttribute : System.Attribute;
    }
}

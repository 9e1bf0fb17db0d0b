/*
 * Filters one data field by an expression, with an optional nested instance filter for the
 * referenced object.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering
{
    public interface IPropertyFilter
    {
        DataValueFieldId FieldId { get; }
        Optional<IInstanceFilter> InstanceFilterByReferencedObject { get; }
        IFilterExpression GetExpression();
    }
}

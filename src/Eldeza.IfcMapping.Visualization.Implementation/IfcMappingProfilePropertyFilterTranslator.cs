/*
 * Hands the expression editor a translated view of an IfcMappingPropertyFilter by wrapping it in
 * TranslatedIfcMappingPropertyFilter. It keeps no state, rejects null input, and returns a new
 * wrapper on every call.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IfcMappingProfilePropertyFilterTranslator : IPropertyFilterTranslator<IfcMappingPropertyFilter>
{
    public ITranslatedPropertyFilter<IfcMappingPropertyFilter> Translate(IfcMappingPropertyFilter initialExpression)
    {
        ThrowIf.Argument.IsNull(initialExpression);
        return new TranslatedIfcMappingPropertyFilter(initialExpression);
    }
}

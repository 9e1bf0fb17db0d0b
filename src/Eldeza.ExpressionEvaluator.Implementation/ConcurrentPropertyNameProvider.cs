/*
 * Produces the identifier that replaces the placeholder at a given index; for example, index 2
 * gives name2, depending on the index alone.
 */
using System.ComponentModel;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ExpressionEvaluator.Implementation;

[Localizable(false)]
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPropertyNameProvider : IConcurrentPropertyNameProvider
{
    public string GetPropertyName(int index)
    {
        return $"name{index}";
    }
}

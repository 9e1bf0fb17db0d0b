/*
 * Throws InvalidOperationException at the first registered component type that carries
 * CustomFunctionAttribute but is not public.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.RegistrationValidation;

namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// Проверяет, что классы, помеченные атрибутом CustomFunctionAttribute, объявлены публичными.
/// </summary>
[RegistrationValidator]
internal sealed class CustomFunctionValidator : IRegistrationValidator<ILifetimeTag>
{
    public void Validate(IRegistrationMap registrationMap)
    {
        Guard.ThrowIf.Argument.IsNull(registrationMap, nameof(registrationMap));

        foreach(var registrationInfo in registrationMap.RegistrationInfos)
        {
            var componentType = registrationInfo.ComponentType;
            // Because inherit is false, only an attribute declared on the component type itself
            // counts, not one on a base class.
            if(componentType.GetCustomAttributes(typeof(CustomFunctionAttribute), false).Length > 0)
            {
                // IsPublic is true only for top-level public types, so a nested class fails this
                // check even when it is declared public.
                if (!componentType.IsPublic)
                {
                    throw new InvalidOperationException($"Custom Function Class {componentType} should be public");
                }
            }
        }
    }
}

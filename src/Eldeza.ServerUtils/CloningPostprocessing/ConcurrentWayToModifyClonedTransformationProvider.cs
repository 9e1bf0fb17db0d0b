/*
 * Decides how a cloned property's value is carried over, based on the kind of evaluable value it
 * holds in the current context. Constant values, and properties with no current value, are set as
 * constants. Values that depend on other objects are kept only when every object they refer to has
 * its own clone in the clone map; otherwise they are cleared and set as constants.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ServerUtils.CloningPostprocessing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentWayToModifyClonedTransformationProvider : IConcurrentWayToModifyClonedTransformationProvider
{
    public WayToModifyClonedProperty Provide(IReadOnlyPropertyInstance property, ICloneMap cloneMap)
    {
        Guard.ThrowIf.Argument.IsNull(property);
        Guard.ThrowIf.Argument.IsNull(cloneMap);

        if (!property.TryGetCurrentContextInstanceValue(out IEvaluableValue evaluableValue))
        {
            return WayToModifyClonedProperty.SetConstant;
        }

        // The types are tested in this order, so a value implementing more than one of these
        // interfaces is handled by the first match.
        if (evaluableValue is IValueWithDependencies valueWithDependencies)
        {
            return HandleValueWithDependencies(valueWithDependencies, cloneMap);
        }

        if (evaluableValue is IIndirectFormulaValue indirectFormula)
        {
            return HandleIndirectFormula(indirectFormula, cloneMap);
        }

        if (evaluableValue is IConstantValue)
        {
            return WayToModifyClonedProperty.SetConstant;
        }

        // Any other value kind is rejected with an exception instead of falling back to a default
        // choice.
        throw new ArgumentOutOfRangeException($"Unexpected type {evaluableValue.ValueType} of {nameof(evaluableValue)}");
    }

    private static WayToModifyClonedProperty HandleValueWithDependencies(IValueWithDependencies valueWithDependencies, ICloneMap cloneMap)
    {
        // Example: dependencies on families under top objects A and B, with only A cloned, return
        // ClearDependentValueAndSetConstant when B is reached; an empty dependency list returns
        // KeepDependentValue.
        foreach (var dependency in valueWithDependencies.Dependencies)
        {
            if (!cloneMap.ContainsCloneOf(dependency.FamilyId.TopObjectId))
            {
                return WayToModifyClonedProperty.ClearDependentValueAndSetConstant;
            }
        }

        return WayToModifyClonedProperty.KeepDependentValue;
    }

    private static WayToModifyClonedProperty HandleIndirectFormula(IIndirectFormulaValue indirectFormula, ICloneMap cloneMap)
    {
        foreach (var parameter in indirectFormula.Parameters)
        {
            // Parameters without a product instance id are skipped and never force clearing, so a
            // formula whose parameters all lack one is kept.
            if (parameter.ProductInstanceId.HasValue)
            {
                if (!cloneMap.ContainsCloneOf(parameter.ProductInstanceId.Value.TopObjectId))
                {
                    return WayToModifyClonedProperty.ClearDependentValueAndSetConstant;
                }
            }
        }

        return WayToModifyClonedProperty.KeepDependentValue;
    }
}

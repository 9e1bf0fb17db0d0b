using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

/// <summary>
/// Writes property values only when they change, and applies unlock flags.
/// </summary>
internal static class PropertyInstanceWriter
{
	private static readonly IEqualityComparer<CompressedMesh> CompressedMeshComparer = new CompressedMeshByteEqualityComparer();

	/// <summary>
	/// Color and transformation values arrive boxed and are compared with their own Equals through
	/// the default object comparer.
	/// </summary>
	public static void SetPropertyValue(IPropertyInstance propertyInstance, object? value)
	{
		Guard.ThrowIf.Argument.IsNull(propertyInstance);

		SetValue(propertyInstance, value, EqualityComparer<object>.Default);
	}

	public static void SetMeshPropertyValue(IPropertyInstance propertyInstance, CompressedMesh? mesh)
	{
		Guard.ThrowIf.Argument.IsNull(propertyInstance);

		SetValue(propertyInstance, mesh, CompressedMeshComparer);
	}

	public static void SetPropertyLockState(IPropertyInstance propertyInstance, bool isUnlocked)
	{
		Guard.ThrowIf.Argument.IsNull(propertyInstance);

		// The lock state is left as it is when it already matches or cannot be edited, so a
		// property that cannot be unlocked does not fail.
		if (propertyInstance.IsUnlocked != isUnlocked && propertyInstance.IsUnlockEditable)
		{
			propertyInstance.SetUnlock(isUnlocked);
		}
	}

	private static void SetValue<T>(IPropertyInstance propertyInstance, T? value, IEqualityComparer<T> comparer)
		where T : class
	{
		if (value is null)
		{
			// A null value resets the property to its default, and nothing is done when it is
			// already the default.
			if (!propertyInstance.IsDefault)
			{
				propertyInstance.ClearInstanceValueIgnoringLock();
			}

			return;
		}

		IPropertyInstanceValue propertyValue = propertyInstance.ToReadOnly().Evaluate();

		// An unchanged value is skipped only when it evaluated cleanly. A cyclic, erroneous or
		// missing-dependency evaluation is always overwritten, even if its stored value is equal.
		if (propertyValue.EvaluationState is not (PropertyEvaluationState.CyclicDependency or PropertyEvaluationState.CalculationError
		    or PropertyEvaluationState.DependenciesMissing or PropertyEvaluationState.IndirectDependenciesMissing) && propertyValue.Value is T oldValue && comparer.Equals(oldValue, value))
		{
			return;
		}

		if (!propertyInstance.IsConstantAllowed)
		{
			// When a constant is not allowed, the instance value is cleared first, ignoring the
			// lock, and then set.
			propertyInstance.ClearInstanceValueIgnoringLock();
		}

		propertyInstance.SetUntypedValue(value);
	}
}

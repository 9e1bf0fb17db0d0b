/*
 * Copies one evaluable value into a destination object's instance field, rewriting every instance
 * or repository-object identifier it holds through a translator. SetInstanceField binds the
 * translator and the destination to the target field in two helper structs, then branches on the
 * kind of value: constant, delegate, formula or indirect formula. Constants are split again by the
 * shape of the raw value: a single id, a set, a sequence, or a dictionary with InstanceId keys or
 * values. Each branch builds a new value and writes it through the setter helper. Dictionary
 * branches call private static methods found by reflection, and the closed generic forms are
 * cached per type in instance fields.
 */
using System.Collections;
using System.Reflection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Objects;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using IReadOnlyRepositoryObjectReflection = Eldeza.ModelsRepository.Objects.IReadOnlyRepositoryObjectReflection;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Implementacja mechanizmu umożliwiającego ustawianie wszelkich wartości oraz formuł, z translacją ID instancji.
/// </summary>
/// <typeparam name="T">Typ wartości pola.</typeparam>
internal sealed class InstanceFieldSetter<T> : IInstanceFieldSetter
{
	/// <summary>
	/// Looks up a private static method of this closed generic type by name. The dictionary
	/// translators must therefore stay private, static and not overloaded. If the lookup finds
	/// nothing, it throws a NullReferenceException carrying the method name, and that happens while
	/// the field initializers run.
	/// </summary>
	private static MethodInfo GetSelfStaticMethodInfo(string methodName)
	{
		return typeof(InstanceFieldSetter<T>).GetMethod(methodName, BindingFlags.Static | BindingFlags.NonPublic) ?? throw new NullReferenceException(methodName);
	}

	/// <inheritdoc />
	public void SetInstanceField(
		IReadOnlyRepositoryObjectReflection source,
		IRepositoryObjectReflection destination,
		InstanceFieldId fieldId,
		IEvaluableValue value,
		IInstanceIdTranslator translator,
		bool isTransient = false)
	{
		Guard.ThrowIf.Argument.IsNull(source);
		Guard.ThrowIf.Argument.IsNull(destination);
		Guard.ThrowIf.Argument.IsNull(translator);
		Guard.ThrowIf.Argument.IsNull(value);

		// Both helpers are built anew on each call and bind this call's source, destination and
		// field, so the branch methods only pass ids and values.
		var certainInstanceIdTranslator = new InstanceIdTranslatorForCertainField(
			translator,
			source,
			destination,
			fieldId);

		var certainFieldIdSetter = new InstanceFieldSetterForCertainField(
			destination,
			fieldId,
			isTransient);

		// The patterns are closed over this class's T, so a value wrapping any other value type
		// matches no case and reaches the throwing default.
		switch (value)
		{
			case ConstantValue<T> constantValue:
				SetTranslatedConstantValue(certainInstanceIdTranslator, certainFieldIdSetter, constantValue);
				break;
			case DelegateValue<T> delegateValue:
				SetTranslatedDelegateValue(certainInstanceIdTranslator, certainFieldIdSetter, delegateValue);
				break;
			case FormulaValue<T> formulaValue:
				SetTranslatedFormulaValue(certainInstanceIdTranslator, certainFieldIdSetter, formulaValue);
				break;
			case IndirectFormulaValue<T> formulaValue:
				SetTranslatedIndirectFormulaValue(certainInstanceIdTranslator, certainFieldIdSetter, formulaValue);
				break;
			default:
				throw new InvalidOperationException($"Unknown value {value}");
		}
	}

	private void SetTranslatedConstantValue(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		ConstantValue<T> constantValue)
	{
		// A null raw value matches none of the type patterns and falls through to the default
		// branch.
		var rawValue = constantValue.Value;
		switch (rawValue)
		{
			case InstanceId instanceId:
				TranslateInstanceId(certainInstanceIdTranslator, certainFieldIdSetter, instanceId);
				break;
			case RepositoryObjectId repositoryObjectId:
				TranslateRepositoryObjectId(certainInstanceIdTranslator, certainFieldIdSetter, repositoryObjectId);
				break;
			// The set cases come before the IEnumerable cases so that a set is rebuilt as a
			// HashSet and stored as IReadOnlySet. Any other sequence, arrays included, is rebuilt
			// as a List and stored as IReadOnlyList.
			case IReadOnlySet<InstanceId> instanceIds:
				TranslateInstanceIds<IReadOnlySet<InstanceId>, HashSet<InstanceId>>(certainInstanceIdTranslator, certainFieldIdSetter, instanceIds);
				break;
			case IReadOnlySet<RepositoryObjectId> repositoryObjectIds:
				TranslateRepositoryObjectIds<IReadOnlySet<RepositoryObjectId>, HashSet<RepositoryObjectId>>(certainInstanceIdTranslator, certainFieldIdSetter, repositoryObjectIds);
				break;
			case IEnumerable<InstanceId> instanceIds:
				TranslateInstanceIds<IReadOnlyList<InstanceId>, List<InstanceId>>(certainInstanceIdTranslator, certainFieldIdSetter, instanceIds);
				break;
			case IEnumerable<RepositoryObjectId> repositoryObjectIds:
				TranslateRepositoryObjectIds<IReadOnlyList<RepositoryObjectId>, List<RepositoryObjectId>>(certainInstanceIdTranslator, certainFieldIdSetter, repositoryObjectIds);
				break;
			default:
			{
				// The dictionary check uses the declared T, not the runtime type of rawValue.
				// Example: T = IReadOnlyDictionary<InstanceId, string> gives keyType InstanceId
				// and valueType string, so the keys are translated. A dictionary with InstanceId
				// on neither side is written unchanged.
				if (typeof(T).TryGetReadOnlyDictionaryGenericTypes(out var keyType, out var valueType) &&
				    (keyType == typeof(InstanceId) || valueType == typeof(InstanceId)))
				{
					TranslateDictionaryInstanceIds(
						certainInstanceIdTranslator,
						certainFieldIdSetter,
						keyType,
						valueType,
						rawValue);
				}
				else
				{
					// A value with no recognised ids is written as the same ConstantValue instance
					// it arrived in.
					certainFieldIdSetter.SetInstanceValue(constantValue);
				}
				break;
			}
		}
	}

	private static void SetTranslatedDelegateValue(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		DelegateValue<T> delegateValue)
	{
		// If the referenced field cannot be translated, nothing is written and the destination
		// field keeps its previous value.
		if (!certainInstanceIdTranslator.TryTranslateInstanceFieldIdToFieldModel(
			    delegateValue.ValueSource,
			    out var newFieldId))
		{
			return;
		}

		var newValue = new DelegateValue<T>(newFieldId);
		certainFieldIdSetter.SetInstanceValue(newValue);
	}

	private static void SetTranslatedFormulaValue(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		FormulaValue<T> formulaValue)
	{
		// Translation is all-or-nothing: one dependency that cannot be translated leaves the
		// destination untouched. The expression is reused and only its parameter list is replaced.
		if (!TryCreateNewParameters(certainInstanceIdTranslator, formulaValue, out var newParameters))
		{
			return;
		}

		var newFormula = new FormulaValue<T>(newParameters, formulaValue.Expression);

		certainFieldIdSetter.SetInstanceValue(newFormula);
	}

	private static void SetTranslatedIndirectFormulaValue(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		IndirectFormulaValue<T> formulaValue)
	{
		// Only the product instance part of each indirect parameter is translated, and a single
		// failure abandons the whole formula without writing.
		if (!TryCreateNewIndirectParameters(certainInstanceIdTranslator, formulaValue, out var newParameters))
		{
			return;
		}

		var newFormula = new IndirectFormulaValue<T>(newParameters, formulaValue.Expression);

		certainFieldIdSetter.SetInstanceValue(newFormula);
	}

	private static bool TryCreateNewParameters(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		FormulaValue<T> formulaValue,
		out ConstantList<InstanceFieldId> newParameters)
	{
		// The builder is presized with the dependency count. On failure it is discarded, and the
		// default out value is never read by the caller.
		var builder = ConstantList.CreateBuilder<InstanceFieldId>(formulaValue.Dependencies.Count);
		foreach (var p in formulaValue.Dependencies)
		{
			if (!certainInstanceIdTranslator.TryTranslateInstanceFieldIdToFieldModel(p, out var newParameter))
			{
				newParameters = default;
				return false;
			}
			builder.Add(newParameter);
		}
		newParameters = builder.MoveToConstant();
		return true;
	}

	private static bool TryCreateNewIndirectParameters(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		IndirectFormulaValue<T> formulaValue,
		out ConstantList<IndirectInstanceFieldId> newParameters)
	{
		var builder = ConstantList.CreateBuilder<IndirectInstanceFieldId>(formulaValue.Parameters.Count);
		foreach (var p in formulaValue.Parameters)
		{
			if (!certainInstanceIdTranslator.TryTranslateOptionalProductInstanceIdToFieldModel(p.ProductInstanceId,
				    out var newProductInstanceId))
			{
				newParameters = default;
				return false;
			}

			// The with expression copies every other member of the parameter and replaces only the
			// product instance id.
			IndirectInstanceFieldId newParameter = p with { ProductInstanceId = newProductInstanceId };
			builder.Add(newParameter);
		}
		newParameters = builder.MoveToConstant();
		return true;
	}

	private void TranslateDictionaryInstanceIds(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		Type keyType,
		Type valueType,
		object value)
	{
		// When both sides are InstanceId, the non-generic method is used directly. When only one
		// side is, the matching generic method is closed over the other side's type and cached, so
		// MakeGenericMethod runs once per type per setter. A key of InstanceId routes to
		// TranslateDictionaryValues, which by its code translates keys and keeps values; a value
		// of InstanceId routes to TranslateDictionaryKeys, which translates values.
		MethodInfo? methodInfo = null;
		if (keyType == typeof(InstanceId) && valueType == typeof(InstanceId))
		{
			methodInfo = _translateDictionaryKeysAndValuesMethodInfo;
		}
		else if (keyType == typeof(InstanceId))
		{
			methodInfo = _valueDictionaryTranslators.GetOrAdd(
				valueType,
				() => _translateDictionaryValuesMethodInfo.MakeGenericMethod(valueType));
		}
		else if (valueType == typeof(InstanceId))
		{
			methodInfo = _keyDictionaryTranslators.GetOrAdd(
				keyType,
				() => _translateDictionaryKeysMethodInfo.MakeGenericMethod(keyType));
		}
		Guard.ThrowIf.Variable.IsNull(methodInfo);
		// The raw value must be assignable to the target method's dictionary parameter. Exceptions
		// thrown inside arrive wrapped in TargetInvocationException.
		methodInfo.Invoke(null, new[] { certainInstanceIdTranslator, certainFieldIdSetter, value });
	}

	private static void TranslateInstanceIds<TReadOnlyCollection, TCollection>(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		IEnumerable<InstanceId> instanceIds)
		where TReadOnlyCollection : IReadOnlyCollection<InstanceId>
		where TCollection : ICollection<InstanceId>, TReadOnlyCollection, new()
	{
		var newInstanceIds = new TCollection();
		foreach (var instanceId in instanceIds)
		{
			// Ids the translator rejects are dropped, so the result can be shorter or empty.
			// Unlike the single-id branch, the result is written even when empty. In a HashSet,
			// two source ids that map to the same new id collapse into one.
			if (certainInstanceIdTranslator.TryTranslateInstanceIdToFieldModel(instanceId, out var instanceIdRepresentation))
			{
				newInstanceIds.Add(instanceIdRepresentation);
			}
		}
		var newValue = new ConstantValue<TReadOnlyCollection>(newInstanceIds);
		certainFieldIdSetter.SetInstanceValue(newValue);
	}

	private static void TranslateRepositoryObjectIds<TReadOnlyCollection, TCollection>(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		IEnumerable<RepositoryObjectId> repositoryObjectIds)
		where TReadOnlyCollection : IReadOnlyCollection<RepositoryObjectId>
		where TCollection : ICollection<RepositoryObjectId>, TReadOnlyCollection, new()
	{
		var newRepositoryObjectIds = new TCollection();
		foreach (var repositoryObjectId in repositoryObjectIds)
		{
			// Repository ids that cannot be translated are dropped in the same way, and the
			// possibly empty collection is still written.
			if (certainInstanceIdTranslator.TryTranslateRepositoryObjectId(repositoryObjectId, out var newRepositoryObjectId))
			{
				newRepositoryObjectIds.Add(newRepositoryObjectId);
			}
		}
		var newValue = new ConstantValue<TReadOnlyCollection>(newRepositoryObjectIds);
		certainFieldIdSetter.SetInstanceValue(newValue);
	}

	private static void TranslateInstanceId(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		InstanceId instanceId)
	{
		// A single id that cannot be translated is skipped: the method writes nothing rather than
		// an empty value.
		if (!certainInstanceIdTranslator.TryTranslateInstanceIdToFieldModel(instanceId, out var instanceIdRepresentation))
		{
			return;
		}

		var newValue = new ConstantValue<InstanceId>(instanceIdRepresentation);
		certainFieldIdSetter.SetInstanceValue(newValue);
	}

	private static void TranslateRepositoryObjectId(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		RepositoryObjectId repositoryObjectId)
	{
		if (!certainInstanceIdTranslator.TryTranslateRepositoryObjectId(repositoryObjectId, out var newRepositoryObjectId))
		{
			return;
		}

		var newValue = new ConstantValue<RepositoryObjectId>(newRepositoryObjectId);
		certainFieldIdSetter.SetInstanceValue(newValue);
	}

	private static void TranslateDictionaryValues<TValue>(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		IReadOnlyDictionary<InstanceId, TValue> dictionary)
	{
		var newDictionary = new Dictionary<InstanceId, TValue>();
		foreach (var (key, value) in dictionary)
		{
			// Entries whose key cannot be translated are dropped. If two source keys translate to
			// the same new key, Dictionary.Add throws ArgumentException.
			if (certainInstanceIdTranslator.TryTranslateInstanceIdToFieldModel(key, out var newKey))
			{
				newDictionary.Add(newKey, value);
			}
		}
		var newValue = new ConstantValue<IReadOnlyDictionary<InstanceId, TValue>>(newDictionary);
		certainFieldIdSetter.SetInstanceValue(newValue);
	}

	private static void TranslateDictionaryKeys<TKey>(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		IReadOnlyDictionary<TKey, InstanceId> dictionary)
	{
		var newDictionary = new Dictionary<TKey, InstanceId>();
		foreach (var (key, value) in dictionary)
		{
			// Keys are kept as they are and only the values are translated. An entry whose value
			// fails is dropped.
			if (certainInstanceIdTranslator.TryTranslateInstanceIdToFieldModel(value, out var newValue))
			{
				newDictionary.Add(key, newValue);
			}
		}
		var newValueNode = new ConstantValue<IReadOnlyDictionary<TKey, InstanceId>>(newDictionary);
		certainFieldIdSetter.SetInstanceValue(newValueNode);
	}

	private static void TranslateDictionaryKeysAndValues(
		InstanceIdTranslatorForCertainField certainInstanceIdTranslator,
		InstanceFieldSetterForCertainField certainFieldIdSetter,
		IReadOnlyDictionary<InstanceId, InstanceId> dictionary)
	{
		var newDictionary = new Dictionary<InstanceId, InstanceId>();
		foreach (var (key, value) in dictionary)
		{
			// An entry survives only if both its key and its value translate. The &&
			// short-circuits, so the value is not translated once the key has failed.
			if (certainInstanceIdTranslator.TryTranslateInstanceIdToFieldModel(key, out var newKey) &&
			    certainInstanceIdTranslator.TryTranslateInstanceIdToFieldModel(value, out var newValue))
			{
				newDictionary.Add(newKey, newValue);
			}
		}
		var newValueNode = new ConstantValue<IReadOnlyDictionary<InstanceId, InstanceId>>(newDictionary);
		certainFieldIdSetter.SetInstanceValue(newValueNode);
	}

	/// <summary>
	/// These are instance fields, so they are resolved each time a setter is constructed, by the
	/// helper that throws when a name is missing.
	/// </summary>
	private readonly MethodInfo _translateDictionaryKeysMethodInfo = GetSelfStaticMethodInfo(nameof(TranslateDictionaryKeys));
	private readonly MethodInfo _translateDictionaryValuesMethodInfo = GetSelfStaticMethodInfo(nameof(TranslateDictionaryValues));
	private readonly MethodInfo _translateDictionaryKeysAndValuesMethodInfo = GetSelfStaticMethodInfo(nameof(TranslateDictionaryKeysAndValues));
	/// <summary>
	/// Both caches start empty and fill lazily in TranslateDictionaryInstanceIds. Each is keyed by
	/// the dictionary side that is not InstanceId: this one holds TranslateDictionaryKeys closed
	/// over the key type, and the next holds TranslateDictionaryValues closed over the value type.
	/// </summary>
	private readonly Dictionary<Type, MethodInfo> _keyDictionaryTranslators = new();
	private readonly Dictionary<Type, MethodInfo> _valueDictionaryTranslators = new();
}

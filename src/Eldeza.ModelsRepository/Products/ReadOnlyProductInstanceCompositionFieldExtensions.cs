/*
 * Reads a family field's evaluated value and its declared type from either a product or a product
 * instance. Both public overloads validate their arguments, view the object as a family
 * composition and call one shared private lookup. The lookup finds the first family with the
 * field's facade id, checks that it has the property, and then evaluates that property. If either
 * step fails, it returns false with both outputs set to null.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.CodeConventions.Attributes;
using PublicAPIAttribute = JetBrains.Annotations.PublicAPIAttribute;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Products
{
	[PublicAPI, PublicCodeContract]
	public static class ReadOnlyProductInstanceCompositionFieldExtensions
	{
		//Boolean ниже говорит об успешности чтения свойства FamilyId.
		public static Boolean TryGetFieldValue([NotNull] this IReadOnlyProduct product, FamilyFieldId fieldId, [MaybeNullWhen(false)] out Object value, [MaybeNullWhen(false)] out Type declaredPropertyType)
		{
			Guard.ThrowIf.Argument.IsNull(product, nameof(product));
			// Passing fieldId.IsValid makes a default, uninitialised FamilyFieldId an argument
			// error rather than a failed lookup.
			Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));
			return TryGetFieldValue(product.AsFamilyComposition(), fieldId, out value, out declaredPropertyType);
		}

		public static Boolean TryGetFieldValue([NotNull] this IReadOnlyProductInstance productInstance, FamilyFieldId fieldId, [MaybeNullWhen(false)] out Object value, [MaybeNullWhen(false)] out Type declaredPropertyType)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));
			return TryGetFieldValue(productInstance.AsFamilyComposition(), fieldId, out value, out declaredPropertyType);
		}

		private static Boolean TryGetFieldValue([NotNull] IReadOnlyFamilyComposition composition, FamilyFieldId fieldId, [MaybeNullWhen(false)] out Object value, [MaybeNullWhen(false)] out Type declaredPropertyType)
		{
			// Only the first family with this facade id is consulted. If it lacks the property,
			// other families are not tried.
			IReadOnlyFamily? family = composition.FirstOrDefaultFamily(fieldId.FacadeId);
			if (family == null)
			{
				value = null;
				declaredPropertyType = null;
				return false;
			}
			if (!family.ContainsProperty(fieldId.PropertyId))
			{
				value = null;
				declaredPropertyType = null;
				return false;
			}
			IReadOnlyPropertyInstance propertyInstance = family.GetProperty(fieldId.PropertyId);
			// The property is evaluated on every call, so the value reflects its current state.
			value = propertyInstance.Evaluate().Value;
			// This is the property's declared ValueType, which can differ from the runtime type of
			// the value.
			declaredPropertyType = propertyInstance.ValueType;
			return true;
		}
	}
}

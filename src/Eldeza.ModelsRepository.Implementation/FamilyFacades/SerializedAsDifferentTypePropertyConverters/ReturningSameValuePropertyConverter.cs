namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
	/// <summary>
	/// Identity converter for properties whose serialized type equals their own. Both directions
	/// return the value unchanged but reject null.
	/// </summary>
	internal sealed class ReturningSameValuePropertyConverter<TProperty> : SerializedAsDifferentTypeFamilyFacadePropertyConverter<TProperty, TProperty>
	{
		public override TProperty FromSerializedValue(TProperty value)
		{
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));
			return value;
		}

		public override TProperty ToSerializedValue(TProperty value)
		{
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));
			return value;
		}
	}
}

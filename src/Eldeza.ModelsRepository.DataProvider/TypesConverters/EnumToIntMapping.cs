/*
 * Builds a two-way lookup between the members of an enum and the integer Id that each member
 * declares through DataEnumConstantNameAttribute. The constructor reflects over every enum value
 * and fills both dictionaries together, which are then exposed read-only.
 */
using System.Reflection;
using Eldeza.DataEnum;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
    /*Мапing enum values to int and in reverse direction.*/
    public sealed class EnumToIntMapping<TEnumType> where TEnumType : Enum
    {
	    private readonly Dictionary<int, TEnumType> _enumValues = [];
	    private readonly Dictionary<TEnumType, int> _intValues = [];

	    public EnumToIntMapping()
	    {
		    foreach (var enumValue in Enum.GetValues(typeof(TEnumType)).Cast<TEnumType>())
		    {
				// Single requires exactly one field with the value's name, and the guards stop
				// construction when a member lacks the attribute.
				var enumMemberInfo = typeof(TEnumType).GetMember(enumValue.ToString()).Single(static m => m.MemberType == MemberTypes.Field);
				Guard.ThrowIf.Argument.IsNull(enumMemberInfo, "memberInfo");
		        var dataEnumConstantNameAttribute = enumMemberInfo.GetCustomAttribute<DataEnumConstantNameAttribute>();
				Guard.ThrowIf.Argument.IsNull(dataEnumConstantNameAttribute, nameof(dataEnumConstantNameAttribute));
		        var id = dataEnumConstantNameAttribute.Id;
		        // Add throws on a repeated Id, so two members that share an Id fail construction
		        // instead of one silently replacing the other.
		        _enumValues.Add(id, enumValue);
		        _intValues.Add(enumValue, id);
		    }
	    }

	    public IReadOnlyDictionary<int, TEnumType> EnumValues => _enumValues;
        public IReadOnlyDictionary<TEnumType, int> IntValues => _intValues;
    }
}

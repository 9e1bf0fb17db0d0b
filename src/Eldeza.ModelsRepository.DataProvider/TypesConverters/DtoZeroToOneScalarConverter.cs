/*
 * Maps a ZeroToOneScalar to and from a plain double: ToDto uses the type's explicit double cast,
 * and FromDto goes back through the CreateOrThrow factory instead of a cast.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
	internal sealed class DtoZeroToOneScalarConverter : DtoConverter<ZeroToOneScalar,double>
	{
		public override double ToDto(ZeroToOneScalar objInstance)
		{
			return (double)objInstance;
		}

		public override ZeroToOneScalar FromDto(double dtoObject)
		{
			return Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.ZeroToOneScalar.CreateOrThrow(dtoObject);
		}
	}
}

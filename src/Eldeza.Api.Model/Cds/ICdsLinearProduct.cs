using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Cds
{
	/// <summary>
	/// Линейная продукция, например, реечный потолок, трубопровод и т.д.
	/// </summary>
	public interface ICdsLinearProduct : ICdsProduct
	{
		/// <summary>
		/// Продукция видимой геометрии, которая используется как профиль
		/// </summary>
		public ICdsProduct GraphicProduct { get; }

		/// <summary>
		/// Длина
		/// </summary>
		public ICdsPropertyValue<Length> Length { get; }
	}
}

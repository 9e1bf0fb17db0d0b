namespace Eldeza.ModelsRepository.DataCache.OldFamilies
{
	/// <summary>
	///     Продукт, имеющий модели в устаревших семействах соединения.
	/// </summary>
	/// <param name="Name">
	///     Наименование продукта.
	/// </param>
	/// <param name="PointsCount">
	///     Количество точек у моделей продукта.
	/// </param>
	public sealed record ProductWithOldConnectionPoints(string Name, int PointsCount);
}

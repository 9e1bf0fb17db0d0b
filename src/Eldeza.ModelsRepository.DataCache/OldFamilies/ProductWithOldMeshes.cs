namespace Eldeza.ModelsRepository.DataCache.OldFamilies
{
	/// <summary>
	///     Компонент, имеющий моделей в устаревших семействах мешей.
	/// </summary>
	/// <param name="Name">
	///     Наименование продукта.
	/// </param>
	/// <param name="MeshesCount">
	///     Количество мешей у моделей продукта.
	/// </param>
	public sealed record ProductWithOldMeshes(string Name, int MeshesCount);
}

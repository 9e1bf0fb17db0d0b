using Prisarix.Data;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
///   Ссылка на объект каталога.
/// </summary>
public interface ICatalogReference
{

	/// <summary>
	///   Идентификатор таблицы каталога.
	/// </summary>
	string CatalogTable { get; set; }

	/// <summary>
	///   Идентификатор объекта в таблице каталога.
	/// </summary>
	int CatalogId { get; set; }

	/// <summary>
	///   Объект-загрузка каталога.
	/// </summary>
	IDbObject? CatalogObject { get; set; }
}

using System;
using System.Collections.Immutable;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
///   Диалоги мастера конфигурирования сигналов шаблона.
/// </summary>
public interface ITemplateLinksDialogs
{
	/// <summary>
	///   Показать предупреждение.
	/// </summary>
	void ShowWarning(string message);

	/// <summary>
	///   Выбрать модуль из таблиц. <see langword="null" />, если пользователь отказался.
	/// </summary>
	DbOpsDevice? PickModule(ImmutableArray<Type> tables, Func<DbOpsDevice, bool> fits, Action<DbOpsDevice> prepareNew);
}

using System;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
///   Команды дерева подключений в мастере конфигурирования сигналов шаблона — создать модуль, разорвать связь,
///   удалить модуль.
/// </summary>
internal interface ITemplateTreeCommands
{
	/// <summary>
	///   Добавить модуль.
	/// </summary>
	void AddModule();

	/// <summary>
	///   Разорвать выбранную связь.
	/// </summary>
	void Disconnect();

	/// <summary>
	///   Удалить модуль.
	/// </summary>
	void DeleteModule();

	/// <summary>
	///   Выполнить команду, вызванную из меню.
	/// </summary>
	void RunFromMenu(Action command);
}

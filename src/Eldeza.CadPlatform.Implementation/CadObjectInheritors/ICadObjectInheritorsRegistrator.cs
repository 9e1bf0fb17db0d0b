using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors;

/// <summary>
/// Registers object types together with their context menu and object snap handlers in one call, so
/// callers need not keep subscribers in any order. Deregistration takes no type register: it
/// removes only the menu and snap handlers and leaves registered object types in place.
/// </summary>
internal interface ICadObjectInheritorsRegistrator
{
    /// <summary> Регистрирует типы объектов, обработчики контекстного меню и объектного привязок </summary>
    /// <param name="cadDbObjectInheritorRegister"> Регистратор типов объектов </param>
    /// <param name="menuManager"> Регистратор контекстных меню </param>
    /// <param name="osnapManager"> Регистратор объектных привязок </param>
    /// <remarks> Метод необходим для того, чтобы принудительно не поддерживать порядок подписчиков </remarks>
    void RegisterInheritors(CadDbObjectInheritorRegister cadDbObjectInheritorRegister, EditorUIContextMenuManager menuManager, CustomOsnapManager osnapManager);

    /// <summary> Удаляет регистрацию обработчиков контекстного меню и объектных привязок </summary>
    /// <param name="menuManager"> Регистратор контекстных меню </param>
    /// <param name="osnapManager"> Регистратор объектных привязок </param>
    /// <remarks> Метод необходим для того, чтобы принудительно не поддерживать порядок подписчиков </remarks>
    void DeregisterInheritors(EditorUIContextMenuManager menuManager, CustomOsnapManager osnapManager);
}

using Eldeza.Core.Container;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadCommands
{
    /// <summary>
    /// Предоставляет информацию о параметрах значка проекта текущей платформы САПР для выполнения команд 
    /// работы со значками проекта
    /// </summary>
    public interface IConcurrentProjectDocumentCommandParametersProvider
    {
        /// <summary>
        /// Пытается получить информацию о параметрах для активного значка проекта текущей платформы САПР
        /// </summary>
        /// <param name="document">Активный документ</param>
        /// <param name="parameters">Параметры для активного значка проекта текущей платформы САПР</param>
        /// <returns>Если активный значок проекта текущей платформы САПР — возвращает <c>true</c>, 
        /// в противном случае — <c>false</c></returns>
        bool TryGetParameters(CadDocumentCookie document,
            [MaybeNullWhen(false)] out ProjectDocumentCommandParameters parameters);
    }
}

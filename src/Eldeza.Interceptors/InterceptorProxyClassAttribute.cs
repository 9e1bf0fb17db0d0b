using System;

namespace Eldeza.Interceptors
{
    /// <summary>
    /// Помечает сгенерированный класс-перехватчик (прокси), чтобы поиск типов не принимал его за
    /// самостоятельный компонент.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class InterceptorProxyClassAttribute : Attribute
    {
    }
}

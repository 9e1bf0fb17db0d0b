#nullable enable
namespace Eldeza.HVAC.ValueObjects.Resources;

using System;

/// <summary>
///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
/// </summary>
// Этот класс создан автоматически классом StronglyTypedResourceBuilder.
// Чтобы добавить или удалить член, измените файл Strings.resx и пересоберите проект.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public class Strings
{
    private static global::System.Resources.ResourceManager? resourceMan;

    private static global::System.Globalization.CultureInfo? resourceCulture;

    internal Strings()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                resourceMan = new global::System.Resources.ResourceManager("Eldeza.HVAC.ValueObjects.Resources.Strings", typeof(Strings).Assembly);
            }
            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo? Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Метка точки подключения.
    /// </summary>
    public static string ConnectionPointTag {
        get {
            return ResourceManager.GetString("ConnectionPointTag", resourceCulture) ?? throw new NullReferenceException("Resource string ConnectionPointTag is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Начало магистрали.
    /// </summary>
    public static string TrunkStartPoint {
        get {
            return ResourceManager.GetString("TrunkStartPoint", resourceCulture) ?? throw new NullReferenceException("Resource string TrunkStartPoint is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Конец магистрали.
    /// </summary>
    public static string TrunkEndPoint {
        get {
            return ResourceManager.GetString("TrunkEndPoint", resourceCulture) ?? throw new NullReferenceException("Resource string TrunkEndPoint is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Первое ответвление.
    /// </summary>
    public static string FirstBranchPoint {
        get {
            return ResourceManager.GetString("FirstBranchPoint", resourceCulture) ?? throw new NullReferenceException("Resource string FirstBranchPoint is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Второе ответвление.
    /// </summary>
    public static string SecondBranchPoint {
        get {
            return ResourceManager.GetString("SecondBranchPoint", resourceCulture) ?? throw new NullReferenceException("Resource string SecondBranchPoint is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Не задана.
    /// </summary>
    public static string Undefined {
        get {
            return ResourceManager.GetString("Undefined", resourceCulture) ?? throw new NullReferenceException("Resource string Undefined is null");
        }
    }
}

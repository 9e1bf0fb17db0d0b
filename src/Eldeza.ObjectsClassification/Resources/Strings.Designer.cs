namespace Eldeza.ObjectsClassification.Resources;

using System;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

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
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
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
                resourceMan = new global::System.Resources.ResourceManager("Eldeza.ObjectsClassification.Resources.Strings", typeof(Strings).Assembly);
            }
            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture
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
    ///   Ищет локализованную строку, похожую на Architectural.
    /// </summary>
    public static string Architectural {
        get {
            return ResourceManager.GetString("Architectural", resourceCulture) ?? throw new NullReferenceException("Resource string Architectural is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Beam.
    /// </summary>
    public static string Beam {
        get {
            return ResourceManager.GetString("Beam", resourceCulture) ?? throw new NullReferenceException("Resource string Beam is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Building.
    /// </summary>
    public static string Building {
        get {
            return ResourceManager.GetString("Building", resourceCulture) ?? throw new NullReferenceException("Resource string Building is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Element.
    /// </summary>
    public static string BuildingElement {
        get {
            return ResourceManager.GetString("BuildingElement", resourceCulture) ?? throw new NullReferenceException("Resource string BuildingElement is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на BuildingStorey.
    /// </summary>
    public static string BuildingStorey {
        get {
            return ResourceManager.GetString("BuildingStorey", resourceCulture) ?? throw new NullReferenceException("Resource string BuildingStorey is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Classification.
    /// </summary>
    public static string Classification {
        get {
            return ResourceManager.GetString("Classification", resourceCulture) ?? throw new NullReferenceException("Resource string Classification is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Column.
    /// </summary>
    public static string Column {
        get {
            return ResourceManager.GetString("Column", resourceCulture) ?? throw new NullReferenceException("Resource string Column is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Discipline.
    /// </summary>
    public static string Discipline {
        get {
            return ResourceManager.GetString("Discipline", resourceCulture) ?? throw new NullReferenceException("Resource string Discipline is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Door.
    /// </summary>
    public static string Door {
        get {
            return ResourceManager.GetString("Door", resourceCulture) ?? throw new NullReferenceException("Resource string Door is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Footing.
    /// </summary>
    public static string Footing {
        get {
            return ResourceManager.GetString("Footing", resourceCulture) ?? throw new NullReferenceException("Resource string Footing is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Furnishing.
    /// </summary>
    public static string Furnishing {
        get {
            return ResourceManager.GetString("Furnishing", resourceCulture) ?? throw new NullReferenceException("Resource string Furnishing is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Opening.
    /// </summary>
    public static string Opening {
        get {
            return ResourceManager.GetString("Opening", resourceCulture) ?? throw new NullReferenceException("Resource string Opening is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Other.
    /// </summary>
    public static string Other {
        get {
            return ResourceManager.GetString("Other", resourceCulture) ?? throw new NullReferenceException("Resource string Other is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Railing.
    /// </summary>
    public static string Railing {
        get {
            return ResourceManager.GetString("Railing", resourceCulture) ?? throw new NullReferenceException("Resource string Railing is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Roof.
    /// </summary>
    public static string Roof {
        get {
            return ResourceManager.GetString("Roof", resourceCulture) ?? throw new NullReferenceException("Resource string Roof is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Site.
    /// </summary>
    public static string Site {
        get {
            return ResourceManager.GetString("Site", resourceCulture) ?? throw new NullReferenceException("Resource string Site is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Slab.
    /// </summary>
    public static string Slab {
        get {
            return ResourceManager.GetString("Slab", resourceCulture) ?? throw new NullReferenceException("Resource string Slab is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Space.
    /// </summary>
    public static string Space {
        get {
            return ResourceManager.GetString("Space", resourceCulture) ?? throw new NullReferenceException("Resource string Space is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Stair.
    /// </summary>
    public static string Stair {
        get {
            return ResourceManager.GetString("Stair", resourceCulture) ?? throw new NullReferenceException("Resource string Stair is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на StairFlight.
    /// </summary>
    public static string StairFlight {
        get {
            return ResourceManager.GetString("StairFlight", resourceCulture) ?? throw new NullReferenceException("Resource string StairFlight is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Wall.
    /// </summary>
    public static string Wall {
        get {
            return ResourceManager.GetString("Wall", resourceCulture) ?? throw new NullReferenceException("Resource string Wall is null");
        }
    }

    /// <summary>
    ///   Ищет локализованную строку, похожую на Window.
    /// </summary>
    public static string Window {
        get {
            return ResourceManager.GetString("Window", resourceCulture) ?? throw new NullReferenceException("Resource string Window is null");
        }
    }
}

namespace Eldeza.Specification.Resources;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class Strings
{
    private static global::System.Resources.ResourceManager? resourceMan;
    private static global::System.Globalization.CultureInfo? resourceCulture;

    internal Strings()
    {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Specification.Resources.Strings", typeof(Strings).Assembly);
                resourceMan = temp;
            }

            return resourceMan;
        }
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo? Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    /// <summary>
    ///   Looks up a localized string similar to Pos..
    /// </summary>
    internal static string Position
    {
        get
        {
            return ResourceManager.GetString("Position", resourceCulture) ?? throw new NullReferenceException("Resource string Position is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Name.
    /// </summary>
    internal static string Description
    {
        get
        {
            return ResourceManager.GetString("Description", resourceCulture) ?? throw new NullReferenceException("Resource string Description is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Type, mark.
    /// </summary>
    internal static string TypeOrMark
    {
        get
        {
            return ResourceManager.GetString("TypeOrMark", resourceCulture) ?? throw new NullReferenceException("Resource string TypeOrMark is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Product code.
    /// </summary>
    internal static string ProductCode
    {
        get
        {
            return ResourceManager.GetString("ProductCode", resourceCulture) ?? throw new NullReferenceException("Resource string ProductCode is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Manufacturer.
    /// </summary>
    internal static string Manufacturer
    {
        get
        {
            return ResourceManager.GetString("Manufacturer", resourceCulture) ?? throw new NullReferenceException("Resource string Manufacturer is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Unit.
    /// </summary>
    internal static string MeasureUnit
    {
        get
        {
            return ResourceManager.GetString("MeasureUnit", resourceCulture) ?? throw new NullReferenceException("Resource string MeasureUnit is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Count.
    /// </summary>
    internal static string Count
    {
        get
        {
            return ResourceManager.GetString("Count", resourceCulture) ?? throw new NullReferenceException("Resource string Count is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Mass, kg.
    /// </summary>
    internal static string Mass
    {
        get
        {
            return ResourceManager.GetString("Mass", resourceCulture) ?? throw new NullReferenceException("Resource string Mass is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Comment.
    /// </summary>
    internal static string Comment
    {
        get
        {
            return ResourceManager.GetString("Comment", resourceCulture) ?? throw new NullReferenceException("Resource string Comment is null");
        }
    }
}

namespace Eldeza.Specification.Visualization.Resources;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class Strings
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
    public static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Specification.Visualization.Resources.Strings", typeof(Strings).Assembly);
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
    public static global::System.Globalization.CultureInfo? Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    /// <summary>
    ///   Looks up a localized string similar to Export to excel.
    /// </summary>
    public static string ExportToExcel
    {
        get
        {
            return ResourceManager.GetString("ExportToExcel", resourceCulture) ?? throw new NullReferenceException("Resource string ExportToExcel is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Export to word.
    /// </summary>
    public static string ExportToWord
    {
        get
        {
            return ResourceManager.GetString("ExportToWord", resourceCulture) ?? throw new NullReferenceException("Resource string ExportToWord is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Loading....
    /// </summary>
    public static string Loading
    {
        get
        {
            return ResourceManager.GetString("Loading", resourceCulture) ?? throw new NullReferenceException("Resource string Loading is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Move up.
    /// </summary>
    public static string MoveUp
    {
        get
        {
            return ResourceManager.GetString("MoveUp", resourceCulture) ?? throw new NullReferenceException("Resource string MoveUp is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Move down.
    /// </summary>
    public static string MoveDown
    {
        get
        {
            return ResourceManager.GetString("MoveDown", resourceCulture) ?? throw new NullReferenceException("Resource string MoveDown is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Move down on 10 lines.
    /// </summary>
    public static string MoveDownOn10Lines
    {
        get
        {
            return ResourceManager.GetString("MoveDownOn10Lines", resourceCulture) ?? throw new NullReferenceException("Resource string MoveDownOn10Lines is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Move to the bottom.
    /// </summary>
    public static string MoveToTheBottom
    {
        get
        {
            return ResourceManager.GetString("MoveToTheBottom", resourceCulture) ?? throw new NullReferenceException("Resource string MoveToTheBottom is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Move to the top.
    /// </summary>
    public static string MoveToTheTop
    {
        get
        {
            return ResourceManager.GetString("MoveToTheTop", resourceCulture) ?? throw new NullReferenceException("Resource string MoveToTheTop is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Move up on 10 lines.
    /// </summary>
    public static string MoveUpOn10Lines
    {
        get
        {
            return ResourceManager.GetString("MoveUpOn10Lines", resourceCulture) ?? throw new NullReferenceException("Resource string MoveUpOn10Lines is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Reset order.
    /// </summary>
    public static string ResetOrder
    {
        get
        {
            return ResourceManager.GetString("ResetOrder", resourceCulture) ?? throw new NullReferenceException("Resource string ResetOrder is null");
        }
    }

    public static string DataTable
    {
        get
        {
            return ResourceManager.GetString("DataTable", resourceCulture) ?? throw new NullReferenceException("Resource string DataTable is null");
        }
    }

    public static string UnaccountedItems
    {
        get
        {
            return ResourceManager.GetString("UnaccountedItems", resourceCulture) ?? throw new NullReferenceException("Resource string UnaccountedItems is null");
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to All the selected instances are in the specification.
    /// </summary>
    public static string AllItemsAreAccounted
    {
        get
        {
            return ResourceManager.GetString("AllItemsAreAccounted", resourceCulture) ?? throw new NullReferenceException("Resource string AllItemsAreAccounted is null");
        }
    }
}

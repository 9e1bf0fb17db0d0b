namespace Eldeza.Collaboration.Merge.Data.Resources;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class Strings
{
	static System.Resources.ResourceManager resourceMan;
	static System.Globalization.CultureInfo resourceCulture;

	internal Strings() { }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan is null)
                resourceMan = new System.Resources.ResourceManager(typeof(Strings).FullName!, typeof(Strings).Assembly);
            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static System.Globalization.CultureInfo Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    public static string MergeConflictsCategory
		=> ResourceManager.GetString("MergeConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string MergeConflictsCategory is null");

    public static string RemovedUsedPropertyConflictsCategory
		=> ResourceManager.GetString("RemovedUsedPropertyConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string RemovedUsedPropertyConflictsCategory is null");

    public static string RemovedUsedFamilyConflictsCategory
		=> ResourceManager.GetString("RemovedUsedFamilyConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string RemovedUsedFamilyConflictsCategory is null");

    public static string RemovedUsedViewConflictsCategory
		=> ResourceManager.GetString("RemovedUsedViewConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string RemovedUsedViewConflictsCategory is null");

    public static string RemovedUsedProductInstanceConflictsCategory
		=> ResourceManager.GetString("RemovedUsedProductInstanceConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string RemovedUsedProductInstanceConflictsCategory is null");

    public static string DeprecatedUsedProductConflictsCategory
		=> ResourceManager.GetString("DeprecatedUsedProductConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string DeprecatedUsedProductConflictsCategory is null");

    public static string OverlappingOperationsConflictsCategory
		=> ResourceManager.GetString("OverlappingOperationsConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string OverlappingOperationsConflictsCategory is null");

    public static string ClosedPropertyModifiedConflictsCategory
		=> ResourceManager.GetString("ClosedPropertyModifiedConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string ClosedPropertyModifiedConflictsCategory is null");

    public static string InvariantViolatedDueToMergeConflictsCategory
		=> ResourceManager.GetString("InvariantViolatedDueToMergeConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string InvariantViolatedDueToMergeConflictsCategory is null");

    public static string InvariantViolatedDueToPreviousResolutionsConflictsCategory
		=> ResourceManager.GetString("InvariantViolatedDueToPreviousResolutionsConflictsCategory", resourceCulture)
			?? throw new System.NullReferenceException("Resource string InvariantViolatedDueToPreviousResolutionsConflictsCategory is null");
}

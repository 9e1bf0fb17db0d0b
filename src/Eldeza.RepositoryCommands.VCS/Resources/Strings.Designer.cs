#nullable enable
namespace Eldeza.RepositoryCommands.VCS.Resources {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager? resourceMan;

        private static global::System.Globalization.CultureInfo? resourceCulture;

        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.RepositoryCommands.VCS.Resources.Strings", typeof(Strings).Assembly);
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
        internal static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Amend commit.
        /// </summary>
        internal static string AmendCommitCommand => ResourceManager.GetString("AmendCommitCommand", resourceCulture) ?? throw new NullReferenceException("Resource string AmendCommitCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Amend commit in a new branch.
        /// </summary>
        internal static string AmendCommitInNewBranchCommand => ResourceManager.GetString("AmendCommitInNewBranchCommand", resourceCulture) ?? throw new NullReferenceException("Resource string AmendCommitInNewBranchCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Checkout.
        /// </summary>
        internal static string CheckoutCommand => ResourceManager.GetString("CheckoutCommand", resourceCulture) ?? throw new NullReferenceException("Resource string CheckoutCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Create commit.
        /// </summary>
        internal static string CreateCommitCommand => ResourceManager.GetString("CreateCommitCommand", resourceCulture) ?? throw new NullReferenceException("Resource string CreateCommitCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Create commit in a new branch.
        /// </summary>
        internal static string CreateCommitInNewBranchCommand => ResourceManager.GetString("CreateCommitInNewBranchCommand", resourceCulture) ?? throw new NullReferenceException("Resource string CreateCommitInNewBranchCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Pull.
        /// </summary>
        internal static string PullCommand => ResourceManager.GetString("PullCommand", resourceCulture) ?? throw new NullReferenceException("Resource string PullCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Push all.
        /// </summary>
        internal static string PushAllCommand => ResourceManager.GetString("PushAllCommand", resourceCulture) ?? throw new NullReferenceException("Resource string PushAllCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Push selected commit.
        /// </summary>
        internal static string PushSelectedCommitCommand => ResourceManager.GetString("PushSelectedCommitCommand", resourceCulture) ?? throw new NullReferenceException("Resource string PushSelectedCommitCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Rename branch.
        /// </summary>
        internal static string RenameBranchCommand => ResourceManager.GetString("RenameBranchCommand", resourceCulture) ?? throw new NullReferenceException("Resource string RenameBranchCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Set server configuration.
        /// </summary>
        internal static string SetServerConfigurationCommand => ResourceManager.GetString("SetServerConfigurationCommand", resourceCulture) ?? throw new NullReferenceException("Resource string SetServerConfigurationCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Strip.
        /// </summary>
        internal static string StripCommand => ResourceManager.GetString("StripCommand", resourceCulture) ?? throw new NullReferenceException("Resource string StripCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Get unresolved conflicts.
        /// </summary>
        internal static string GetUnresolvedConflictsCommand => ResourceManager.GetString("GetUnresolvedConflictsCommand", resourceCulture) ?? throw new NullReferenceException("Resource string GetUnresolvedConflictsCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Merge.
        /// </summary>
        internal static string OldMergeCommand => ResourceManager.GetString("OldMergeCommand", resourceCulture) ?? throw new NullReferenceException("Resource string OldMergeCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Resolve merge conflict.
        /// </summary>
        internal static string ResolveMergeConflictCommand => ResourceManager.GetString("ResolveMergeConflictCommand", resourceCulture) ?? throw new NullReferenceException("Resource string ResolveMergeConflictCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Rollback merge.
        /// </summary>
        internal static string RollbackMergeCommand => ResourceManager.GetString("RollbackMergeCommand", resourceCulture) ?? throw new NullReferenceException("Resource string RollbackMergeCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Rollback to previous conflicts pack.
        /// </summary>
        internal static string RollbackToPreviousConflictsPackCommand => ResourceManager.GetString("RollbackToPreviousConflictsPackCommand", resourceCulture) ?? throw new NullReferenceException("Resource string RollbackToPreviousConflictsPackCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Start merge.
        /// </summary>
        internal static string StartMergeCommand => ResourceManager.GetString("StartMergeCommand", resourceCulture) ?? throw new NullReferenceException("Resource string StartMergeCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Finish merge.
        /// </summary>
        internal static string TryFinishMergeCommand => ResourceManager.GetString("TryFinishMergeCommand", resourceCulture) ?? throw new NullReferenceException("Resource string TryFinishMergeCommand is null");

        /// <summary>
        ///   Looks up a localized string similar to Undo resolutions.
        /// </summary>
        internal static string UndoResolutionsInCurrentConflictsPackCommand => ResourceManager.GetString("UndoResolutionsInCurrentConflictsPackCommand", resourceCulture) ?? throw new NullReferenceException("Resource string UndoResolutionsInCurrentConflictsPackCommand is null");
    }
}

/*
 * Reads and writes four kinds of IFC export settings in the project user data, each kind through
 * its own Get and Set pair. Every method checks its arguments for null and then turns the key into
 * a string with ToString, which is the name the value is stored under. The key types shown here
 * build that name from a type prefix and a model id, so each model has its own slot for each kind.
 */
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization.UserData
{
	internal static class UserDataManagerExtensions
	{
		#region IfcExportProfileUserData

		/// <summary>
		/// Uses the same key string as SetRecentIfcExportProfile, so the two meet only when given
		/// keys built from the same model id.
		/// </summary>
		public static IfcExportProfileUserData GetRecentIfcExportProfile(this IConcurrentProjectUserDataManager userDataManager, IfcExportProfileUserDataKey key)
		{
			ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
			ThrowIf.Argument.IsNull(key, nameof(key));

			return userDataManager.GetProjectData<IfcExportProfileUserData>(key.ToString());
		}

		/// <summary>
		/// A null value is refused, so these Set methods cannot clear a stored entry.
		/// </summary>
		public static void SetRecentIfcExportProfile(this IConcurrentProjectUserDataManager userDataManager, IfcExportProfileUserDataKey key, IfcExportProfileUserData value)
		{
			ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
			ThrowIf.Argument.IsNull(key, nameof(key));
			ThrowIf.Argument.IsNull(value, nameof(value));

			userDataManager.SetProjectData(key.ToString(), value);
		}

		#endregion

		#region IfcExportVersionUserData

		/// <summary>
		/// Reads the version record saved for the model; its Version is nullable, so a read record
		/// may hold no version even though Create always fills it.
		/// </summary>
		public static IfcExportVersionUserData GetRecentIfcExportVersion(this IConcurrentProjectUserDataManager userDataManager, IfcExportVersionUserDataKey key)
		{
			ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
			ThrowIf.Argument.IsNull(key, nameof(key));

			return userDataManager.GetProjectData<IfcExportVersionUserData>(key.ToString());
		}

		public static void SetRecentIfcExportVersion(this IConcurrentProjectUserDataManager userDataManager, IfcExportVersionUserDataKey key, IfcExportVersionUserData value)
		{
			ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
			ThrowIf.Argument.IsNull(key, nameof(key));
			ThrowIf.Argument.IsNull(value, nameof(value));

			userDataManager.SetProjectData(key.ToString(), value);
		}

		#endregion

		#region ExcludedObjectsToIfcExport

		public static ExcludedObjectsToIfcExport GetRecentExcludedObjectsToIfcExport(this IConcurrentProjectUserDataManager userDataManager, ExcludedObjectsToIfcExportKey key)
		{
			ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
			ThrowIf.Argument.IsNull(key, nameof(key));

			return userDataManager.GetProjectData<ExcludedObjectsToIfcExport>(key.ToString());
		}

		public static void SetRecentExcludedObjectsToIfcExport(this IConcurrentProjectUserDataManager userDataManager, ExcludedObjectsToIfcExportKey key, ExcludedObjectsToIfcExport value)
		{
			ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
			ThrowIf.Argument.IsNull(key, nameof(key));
			ThrowIf.Argument.IsNull(value, nameof(value));

			userDataManager.SetProjectData(key.ToString(), value);
		}

		#endregion

		#region ExcludedSystemsToIfcExport

		/// <summary>
		/// Returns the stored ExcludedSystemsToIfcExport as the manager gives it; its Contains and
		/// WithUpdatedSelection cope with a null SystemIds set.
		/// </summary>
		public static ExcludedSystemsToIfcExport GetRecentExcludedSystemsToIfcExport(this IConcurrentProjectUserDataManager userDataManager, ExcludedSystemsToIfcExportKey key)
		{
			ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
			ThrowIf.Argument.IsNull(key, nameof(key));

			return userDataManager.GetProjectData<ExcludedSystemsToIfcExport>(key.ToString());
		}

		public static void SetRecentExcludedSystemsToIfcExport(this IConcurrentProjectUserDataManager userDataManager, ExcludedSystemsToIfcExportKey key, ExcludedSystemsToIfcExport value)
		{
			ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
			ThrowIf.Argument.IsNull(key, nameof(key));
			ThrowIf.Argument.IsNull(value, nameof(value));

			userDataManager.SetProjectData(key.ToString(), value);
		}

		#endregion
	}
}

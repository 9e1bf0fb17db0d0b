/*
 * Base for joint kits that own one DbTubeJointPipes child holding their branch tubes. On creation
 * in the DB it adds that child, asks the subclass through GetTubeCount how many tubes to build,
 * and gives itself a localized default name. Branches recreates the child on demand if it is
 * missing. DbName is mirrored into Text, which ToString returns.
 */
using Prisarix.WS.DbObjects;
using Prisarix.Data;
using Prisarix.Studio.Tree;
using Prisarix.Platform.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB.PropertyVisible;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.PipingDB.Fittings.Joints
{
	public abstract class DbTubeBaseJoint : DbKit
	{
		#region Работа с трубами

		/// <summary>
		/// Number of tubes the Branches container should hold. DbFixtureJoint returns 1 or 2
		/// depending on its connection method.
		/// </summary>
		protected abstract int GetTubeCount();

		public override void OnCreateInDb()
		{
			DbTubeJointPipes dbTubeJointPipes = new DbTubeJointPipes();
			// The child is added before Branches is read, so the Branches getter finds it and does
			// not add a second container.
			Children.Add(dbTubeJointPipes);

			Branches.CreateTubes(GetTubeCount());

			// Assigned through the DbName setter, which also sets Text, so ToString returns this
			// localized name afterwards.
			DbName = LocalizationManagerExtension.GetLocalizedString<PipingDBLocalizationDictionary>(PipingDBLocalizationDictionary.УзелСоединения);
		}

		public IDbTubeJointPipes Branches
		{
			get
			{
				// Looks up the existing container among Children.
				DbTubeJointPipes dbTubeJointPipes = GetChild<DbTubeJointPipes>();
				// If the container is missing, it is created lazily and the kit is told its
				// structure changed. If Kit is null, the container is still added but no
				// notification is raised.
				if (dbTubeJointPipes is null)
				{
					dbTubeJointPipes = new DbTubeJointPipes();
					Children.Add(dbTubeJointPipes);
					Kit?.OnStructureChanged();
				}
				return dbTubeJointPipes;
			}
		}
		#endregion

		#region Свойства

		private string _dbName = string.Empty;
		
		/// <summary>
		/// Наименование.
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.РеквизитыЭлемента), PropertyOrder(100), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotAutoFill)),
		 DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Main = true, Category = PlatformLocalizationDictionary.РеквизитыЭлемента)]
		 public override string DbName
		{
			get { return _dbName; }
			set
			{
				// Both the field and Text are updated, so Text and ToString follow DbName unless
				// Text is changed elsewhere.
				_dbName = value;
				Text = value;
			}
		}

		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsAutoFill)), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.РеквизитыЭлемента, ReadOnly = true), PropertyOrder(100)]
		public string DbNamePrp => DbName;

		private string _jointCategory = string.Empty;

		/// <summary>
		/// Категория.
		/// </summary>
		[Property(Text = PipingDBLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.РеквизитыЭлемента), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotAutoFill)), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.РеквизитыЭлемента), PropertyOrder(101)]
		public string JointCategory
		{
			get { return _jointCategory; }
			// Goes through SetCategoryChangedValue like JointType. DbFixtureJoint.Category
			// combines this value with the joint type.
			set { SetCategoryChangedValue(ref _jointCategory, value); }
		}

		/// <summary>
		/// Категория.
		/// </summary>
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsAutoFill)), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.РеквизитыЭлемента, ReadOnly = true), PropertyOrder(101)]
		public string JointCategoryPrp { get { return JointCategory; } }

		/// <summary>
		/// Автозаполнение.
		/// </summary>
		[Property(Text = PipingDBLocalizationDictionary.АвтоматическоеЗаполнение, Category = PlatformLocalizationDictionary.РеквизитыЭлемента), PropertyOrder(300), DataFieldPrimitive(Text = PipingDBLocalizationDictionary.АвтоматическоеЗаполнение, Category = PlatformLocalizationDictionary.РеквизитыЭлемента)]
		public bool AutoFill { get; set; }

		#endregion

		public override string ToString()
		{
			// Returns Text, which the DbName setter keeps equal to the name.
			return Text;
		}
	}
}

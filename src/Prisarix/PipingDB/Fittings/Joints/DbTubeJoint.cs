/*
 * Models a pipe-joint database item whose joint type decides how many pipe branches it has and
 * which fitting element it uses. Changing JointType outside database serialization calls
 * Branches.CreateTubes with the tube count for the new type. DbTubeJointPipes.CreateTubes clears
 * existing branches and adds one labelled branch per tube. GetJointElementDb picks, among the
 * per-type element properties, the one that matches JointType, and Category is derived from the
 * same type. A third class registers a tree control filter for DbTubeJoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB.Localization;
using static Prisarix.PipingDB.PropertyVisible.PropertyVisible;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;
namespace Prisarix.PipingDB.Fittings.Joints;
using PropertyVisible = Prisarix.PipingDB.PropertyVisible.PropertyVisible;
[ItemSerializable]
[DataType(Text = PipingDBLocalizationDictionary.УзлыСоединения, Category = PipingDBLocalizationDictionary.Устройства_Трубы_Фитинги)]
public sealed class DbTubeJoint : DbTubeBaseJoint, IDbFittingTubeJoint, IDbTubeJoint
{
	/// <summary>
	/// Written only through SetCategoryChangedValue in the JointType setter.
	/// </summary>
	private PipeJointType _jointType;
	[PropertyOrder(103)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsNotAutoFill))]
	[Prisarix.Reflection.Property(Text = PipingDBLocalizationDictionary.ТипУзла, Category = PlatformLocalizationDictionary.Имя)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТипУзла, Category = PlatformLocalizationDictionary.Имя)]
	public PipeJointType JointType
	{
		get
		{
			return _jointType;
		}
		set
		{
			// While loading from the database, or when the value is unchanged, only the field is
			// updated and the branch list is not rebuilt.
			if (base.IsDbSerialization ||
			    value == _jointType)
				SetCategoryChangedValue(ref _jointType, value);
			else
			{
				// The tube count is computed before the field changes, so an unsupported value
				// throws here and leaves both the branches and the type untouched. Example:
				// switching from Tee to Cross rebuilds the branch list for 4 tubes instead of 3.
				Branches.CreateTubes(GetTubeCount(value));
				SetCategoryChangedValue(ref _jointType, value);
			}
		}
	}
	[PropertyOrder(103)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsAutoFill))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТипУзла, Category = PlatformLocalizationDictionary.Имя, ReadOnly = true)]
	public PipeJointType JointTypePrp => JointType;

	protected override int GetTubeCount()
	{
		return GetTubeCount(JointType);
	}

	/// <summary>
	/// Maps each joint type to its number of pipe ends: Gag 1; Reducer, BranchPipe and Angle 2; Tee
	/// 3; Cross and CrossBiplanar 4. Any other value throws ArgumentOutOfRangeException, which also
	/// stops the JointType setter before it changes anything.
	/// </summary>
	private int GetTubeCount(PipeJointType jointType)
	{
		switch (jointType)
		{
			case PipeJointType.Gag:
				return 1;
			case PipeJointType.Reducer:
				return 2;
			case PipeJointType.BranchPipe:
				return 2;
			case PipeJointType.Angle:
				return 2;
			case PipeJointType.Tee:
				return 3;
			case PipeJointType.Cross:
			case PipeJointType.CrossBiplanar:
				return 4;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Computed from JointCategory and the string value of the current JointType, so it follows
	/// every type change. Assigned values are discarded.
	/// </summary>
	public override string Category
	{
		get
		{
			return StringUtils.CombineCategory(JointCategory, EnumManager.GetStringValue(JointType));
		}
		set
		{
			// ignored
		}
	}

	/// <summary>
	/// Each of the seven element properties from here on holds the fitting for one joint type.
	/// GetJointElementDb returns only the one matching JointType, so the others can stay set
	/// without effect there.
	/// </summary>
	[PropertyOrder(104)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointAngleType))]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.Отвод, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
	public DbElbow Elbow { get; set; }

	[PropertyOrder(105)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointTeeType))]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.Тройник, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
	public DbTee Tee { get; set; }

	[PropertyOrder(106)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointCrossType))]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.Крестовина, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
	public DbCross Cross { get; set; }

	[PropertyOrder(107)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointCrossBiplanarType))]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.КрестовинаДвухплоскостная, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
	public DbCrossBiplanar CrossBiplanar { get; set; }

	[PropertyOrder(108)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointReducerType))]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.Переход, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
	public DbMuff Reducer { get; set; }

	[PropertyOrder(109)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointGagType))]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.Заглушка, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
	public DbGag Gag { get; set; }

	[PropertyOrder(110)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointBranchPipeType))]
	[DataFieldParent(Text = PipingDBLocalizationDictionary.Патрубок, Category = PipingDBLocalizationDictionary.СоединительныеЭлементы, HasResetMenuItem = true)]
	public DbBranchPipe BranchPipe { get; set; }

	/// <summary>
	/// Angles are stored as plain doubles with no range check here. Each editable angle has a
	/// read-only Prp twin with the same property order and a different filter.
	/// </summary>
	[PropertyOrder(208)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointMainAngleAndNotAutoFill))]
	[Prisarix.Reflection.Property(Text = PipingDBLocalizationDictionary.Угол_Град_, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Угол_Град_, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
	public double MainAngle { get; set; }

	[PropertyOrder(208)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsJointMainAngleAndAutoFill))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Угол_Град_, Category = PipingDBLocalizationDictionary.ТехническиеГабариты, ReadOnly = true)]
	public double MainAnglePrp => MainAngle;

	[PropertyOrder(209)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsCrossJointBranchAnglesAndNotAutoFill))]
	[Prisarix.Reflection.Property(Text = PipingDBLocalizationDictionary.Угол_Град_1, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Угол_Град_1, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
	public double FirstBranchAngle { get; set; }

	[PropertyOrder(209)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsCrossJointBranchAnglesAndAutoFill))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Угол_Град_1, Category = PipingDBLocalizationDictionary.ТехническиеГабариты, ReadOnly = true)]
	public double FirstBranchAnglePrp => FirstBranchAngle;

	[PropertyOrder(210)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsCrossJointBranchAnglesAndNotAutoFill))]
	[Prisarix.Reflection.Property(Text = PipingDBLocalizationDictionary.Угол_Град_2, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Угол_Град_2, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
	public double SecondBranchAngle { get; set; }

	[PropertyOrder(210)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsCrossJointBranchAnglesAndAutoFill))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Угол_Град_2, Category = PipingDBLocalizationDictionary.ТехническиеГабариты, ReadOnly = true)]
	public double SecondBranchAnglePrp => SecondBranchAngle;

	[PropertyOrder(211)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsBiplanarJointBranchAnglesAndNotAutoFill))]
	[Prisarix.Reflection.Property(Text = PipingDBLocalizationDictionary.Угол_Град_3, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Угол_Град_3, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
	public double ThirdBranchAngle { get; set; }

	[PropertyOrder(211)]
	[DynamicPropertyFilter(typeof(PropertyVisible.IsBiplanarJointBranchAnglesAndAutoFill))]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Угол_Град_3, Category = PipingDBLocalizationDictionary.ТехническиеГабариты, ReadOnly = true)]
	public double ThirdBranchAnglePrp => ThirdBranchAngle;

	/// <summary>
	/// Returns the selected element's DbId, or -1 when GetJointElementDb yields null, for example a
	/// Tee joint whose Tee property is unset.
	/// </summary>
	public int GetJointElementDbId()
	{
		return GetJointElementDb()?.DbId ?? -1;
	}

	/// <summary>
	/// A matching property that is null falls through to the final return null rather than trying
	/// another property. An unknown JointType throws instead.
	/// </summary>
	public IDbObject GetJointElementDb()
	{
		switch (JointType)
		{
			case PipeJointType.Angle:
				if (Elbow != null) return Elbow;
				break;
			case PipeJointType.Tee:
				if (Tee != null) return Tee;
				break;
			case PipeJointType.Cross:
				if (Cross != null) return Cross;
				break;
			case PipeJointType.CrossBiplanar:
				if (CrossBiplanar != null) return CrossBiplanar;
				break;
			case PipeJointType.Reducer:
				if (Reducer != null) return Reducer;
				break;
			case PipeJointType.Gag:
				if (Gag != null) return Gag;
				break;
			case PipeJointType.BranchPipe:
				if (BranchPipe != null) return BranchPipe;
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		return null;
	}
	[PropertyOrder(102)]
	[Prisarix.Reflection.Property(Text = PipingDBLocalizationDictionary.МетодСоединения, Category = PlatformLocalizationDictionary.Имя)]
	[DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МетодСоединения, Category = PlatformLocalizationDictionary.Имя)]
	public JoinMethodType JoinMethod { get; set; } = JoinMethodType.Join;
}

/// <summary>
/// Holds a joint's pipe branches as DbPipeBranch children. Both list properties are rebuilt from
/// Children on every read.
/// </summary>
[ItemSerializable]
public sealed class DbTubeJointPipes : DbKitItem, IDbTubeJointPipes
{
	public DbTubeJointPipes()
	{
		Text = PipingDBLocalizationDictionary.Трубы.GetLocalizedString();
	}

	/// <summary>
	/// Skips branches whose UtilityObject is null or not a DbPipe, so this list can be shorter than
	/// DbPipeBranches. Right after CreateTubes it is empty, because every branch starts with a null
	/// object.
	/// </summary>
	public IReadOnlyList<IDbPipe> Pipes => GetChildren<DbPipeBranch>().Select(b => b.UtilityObject).OfType<DbPipe>().ToList();

	public IReadOnlyList<DbPipeBranch> DbPipeBranches => GetChildren<DbPipeBranch>().ToList();

	public override IEnumerable<Enum> Images => new List<Enum> { global::Prisarix.PipingDB.Images.JointTubes };

	/// <summary>
	/// Replaces all children with count new branches. Each branch is labelled by GetBranchName,
	/// typed with the name of the DbPipe data source, given DbId -1 and no pipe object. A count of
	/// 0 or less leaves the list empty. The Kit is notified once after the loop, and only when it
	/// is set.
	/// </summary>
	public void CreateTubes(int count)
	{
		Children.Clear();
		for (var i = 0; i < count; i++)
		{
			IDataTypedSource pipeType = DataSource.DataTypedSources[typeof(DbPipe)];
			var branch = new DbPipeBranch();
			Children.Add(branch);
			// Branch numbers are 1-based, so with count 3 the loop asks for labels 1, 2 and 3 of
			// the three-branch set.
			branch.BranchLabel = GetBranchName(i + 1, count);
			branch.UtilityTypeId = pipeType.Name;
			branch.DbId = -1;
			branch.UtilityObject = null;
		}
		Kit?.OnStructureChanged();
	}

	/// <summary>
	/// Counts 1 to 4 each have a fixed set of localization keys indexed by number, and a number
	/// outside 1..count for those counts throws. Any other count, for example 5, formats the
	/// numbered key with the branch number, so branch 5 of 5 gets the number 5 in its text.
	/// </summary>
	private string GetBranchName(int number, int count)
	{
		switch (count)
		{
			case 1:
				switch (number)
				{
					case 1:
						return PipingDBLocalizationDictionary.Ветка.GetLocalizedString();
					default:
						throw new ArgumentOutOfRangeException();
				}
			case 2:
				switch (number)
				{
					case 1:
						return PipingDBLocalizationDictionary.ПерваяВетка.GetLocalizedString();
					case 2:
						return PipingDBLocalizationDictionary.ВтораяВетка.GetLocalizedString();
					default:
						throw new ArgumentOutOfRangeException();
				}
			case 3:
				switch (number)
				{
					case 1:
						return PipingDBLocalizationDictionary.ПерваяМагистраль.GetLocalizedString();
					case 2:
						return PipingDBLocalizationDictionary.ВтораяМагистраль.GetLocalizedString();
					case 3:
						return PipingDBLocalizationDictionary.Отвод.GetLocalizedString();
					default:
						throw new ArgumentOutOfRangeException();
				}
			case 4:
				switch (number)
				{
					case 1:
						return PipingDBLocalizationDictionary.ПерваяМагистраль.GetLocalizedString();
					case 2:
						return PipingDBLocalizationDictionary.ВтораяМагистраль.GetLocalizedString();
					case 3:
						return PipingDBLocalizationDictionary.ПервыйОтвод.GetLocalizedString();
					case 4:
						return PipingDBLocalizationDictionary.ВторойОтвод.GetLocalizedString();
					default:
						throw new ArgumentOutOfRangeException();
				}
			default:
				return string.Format(PipingDBLocalizationDictionary.Ветка_0_.GetLocalizedString(), number);
		}
	}
}

/// <summary>
/// Registers a tree control filter bound to DbTubeJoint; its behaviour comes from the
/// ShowTreeControlFilter base.
/// </summary>
[ShowControlFilter]
public sealed class DbTubeJointShowTreeControlFilter : ShowTreeControlFilter
{
	public DbTubeJointShowTreeControlFilter()
		: base(typeof(DbTubeJoint))
	{
	}
}

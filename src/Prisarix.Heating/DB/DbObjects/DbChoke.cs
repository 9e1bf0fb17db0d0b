/*
 * A sealed, item-serializable kit record for a choke that holds its identifier and its offset on
 * the device, exposed through the IDbChoke interface. The offset is measured either from the
 * device bottom or from its left edge. The two lengths share the same order slot, and separate
 * dynamic visibility filters decide which one the grid shows.
 */
namespace Prisarix.Heating.DB.DbObjects

{

	using Prisarix.Data;

	using Prisarix.Kit.Reflection;

	using Prisarix.Reflection;

	using Prisarix.Studio.Reflection;

	using System;

	using System.Collections.Generic;

	using Localization;

	using Prisarix.Platform.Localization;

	[ItemSerializable]

	public sealed class DbChoke : DbKitItem, IDbChoke

	{

		#region Property

		/// <summary>
		/// Unlike the two lengths, it carries only the serialization attribute and has no Property
		/// or PropertyOrder attribute.
		/// </summary>
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public ChokeIds ChokeId { get; set; }

		/// <summary>

		/// Расстояние от низа прибора до оси штуцера

		/// </summary>		

		[PropertyOrder(130)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbChokeIsNotFirstBottomAndNotSecondBottom))]
		[Property(Text = HtDbLocalizationDictionary.РасстояниеОтНизаПрибора_Мм, Category = PlatformLocalizationDictionary.Общие)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public double LengthFromBottom { get; set; }

		/// <summary>

		/// Расстояние от левого края прибора до оси штуцера

		/// </summary>

		[PropertyOrder(130)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbChokeIsFirstBottomOrSecondBottom))]
		[Property(Text = HtDbLocalizationDictionary.РасстояниеОтЛевогоКраяПрибора_Мм, Category = PlatformLocalizationDictionary.Общие)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public double LengthFromLeft { get; set; }

		#endregion Property

		#region ISpecificationItemData

		/// <summary>
		/// Overridden solely to mark Text for database serialization; the value itself lives in the
		/// base.
		/// </summary>
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public override string Text { get => base.Text; set => base.Text = value; }

		#endregion ISpecificationItemData

		#region IDbHtDevice Implementation

		/// <summary>
		/// Always true; HtDeviceNodeType below reports this class itself.
		/// </summary>
		public bool IsPresent => true;

		public Type HtDeviceNodeType => typeof(DbChoke);
		/// <summary>
		/// Builds a fresh one-element list on every read.
		/// </summary>
		public override IEnumerable<Enum> Images => new List<Enum>() { DB.Images.Choke };

		#endregion IDbHtDevice Implementation
	}
}

/*
 * Keeps a two-way mapping between PipeFixtureType values and fixture database types, plus, for
 * each value, the DbFixtureJoint property that holds that fixture. The static constructor fills
 * the mappings first and then scans DbFixtureJoint, because the scan relies on Convert(Type).
 * SetFixture and GetFixture read or write a joint's fixture by type value through reflection.
 * IsSupport tells whether a type is in the mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.PipingDB.Environment;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;
namespace Prisarix.PipingDB.Fittings.Joints
{
	public static class PipeFixtureTypeHelper
	{
		/// <summary>
		/// Filled once in the static constructor and only read afterwards.
		/// </summary>
		private static readonly Dictionary<Type, PipeFixtureType> TypeToEnum = new Dictionary<Type, PipeFixtureType>();
		private static readonly Dictionary<PipeFixtureType, Type> EnumToType = new Dictionary<PipeFixtureType, Type>();
		private static readonly Dictionary<PipeFixtureType, PropertyInfo> Properties = new Dictionary<PipeFixtureType, PropertyInfo>();

		static PipeFixtureTypeHelper()
		{
			AddPair(PipeFixtureType.Cleanout, typeof(DbCleanout));
			AddPair(PipeFixtureType.CleanoutEnd, typeof(DbCleanoutEnd));
			AddPair(PipeFixtureType.Bolt, typeof(DbBolt));
			AddPair(PipeFixtureType.Valve, typeof(DbValve));
			AddPair(PipeFixtureType.HeadRegulator, typeof(DbHeadRegulator));
			AddPair(PipeFixtureType.Tap, typeof(DbTap));
			AddPair(PipeFixtureType.Pump, typeof(DbPump));
			AddPair(PipeFixtureType.WaterGauge, typeof(DbWaterGauge));
			AddPair(PipeFixtureType.Sump, typeof(DbSump));
			AddPair(PipeFixtureType.Thermometer, typeof(DbThermometer));
			AddPair(PipeFixtureType.Manometer, typeof(DbManometer));
			AddPair(PipeFixtureType.VibrationCompensator, typeof(DbVibrationCompensator));
			FillProperties();
		}

		private static void FillProperties()
		{
			// Every property of DbFixtureJoint marked with DbReferenceFieldAttribute must have a
			// registered type, or Convert throws. A property type seen twice overwrites the
			// earlier entry.
			IEnumerable<PropertyInfo> fixturePropertyInfos = typeof(DbFixtureJoint).GetProperties().Where(p => p.GetCustomAttributes<DbReferenceFieldAttribute>().Any());
			foreach (PropertyInfo propertyInfo in fixturePropertyInfos)
			{
				PipeFixtureType fixtureType = Convert(propertyInfo.PropertyType);
				Properties[fixtureType] = propertyInfo;
			}
			// Requires exactly one property per registered fixture type. An exception from this
			// check reaches callers wrapped in a TypeInitializationException on first use of the
			// class.
			Guard.ThrowIf.Precondition.Failed(Properties.Count == EnumToType.Count);
		}

		public static void SetFixture(this DbFixtureJoint fixtureJoint, PipeFixtureType typeId, DbFixture dbFixture)
		{
			Guard.ThrowIf.Argument.IsNull(fixtureJoint);
			// An unmapped typeId throws KeyNotFoundException from the dictionary indexer.
			PropertyInfo propertyInfo = Properties[typeId];
			Guard.ThrowIf.Variable.IsNull(propertyInfo);
			propertyInfo.SetValue(fixtureJoint, dbFixture);
		}

		public static DbFixture GetFixture(this DbFixtureJoint fixtureJoint, PipeFixtureType typeId)
		{
			Guard.ThrowIf.Argument.IsNull(fixtureJoint);
			PropertyInfo propertyInfo = Properties[typeId];
			Guard.ThrowIf.Variable.IsNull(propertyInfo);
			return (DbFixture)propertyInfo.GetValue(fixtureJoint);
		}

		private static void AddPair(PipeFixtureType pipeFixtureType, Type type)
		{
			// TryAdd keeps the first mapping, so a repeated type or value is ignored rather than
			// throwing.
			TypeToEnum.TryAdd(type, pipeFixtureType);
			EnumToType.TryAdd(pipeFixtureType, type);
		}

		public static PipeFixtureType Convert(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type);
			if (TypeToEnum.TryGetValue(type, out PipeFixtureType result))
				return result;
			throw new ArgumentException(type.FullName);
		}

		public static Type Convert(PipeFixtureType pipeFixtureType)
		{
			if (EnumToType.TryGetValue(pipeFixtureType, out Type result))
			{
				Guard.ThrowIf.Variable.IsNull(result);
				return result;
			}
			throw new ArgumentException(pipeFixtureType.ToString());
		}

		/// <summary>
		/// Matches the exact type only, so a subclass of a registered type is not found.
		/// </summary>
		public static bool IsSupport(Type elementType)
		{
			return TypeToEnum.ContainsKey(elementType);
		}
	}
}

/*
 * Covers tube joints, fixture joints, radiators and sized devices. A joint created in a database
 * gets one branch per tube its joint type has, and keeps those branches through a file save and
 * load. A fixture joint shows its vibration compensator field only when it is of that fixture
 * type. A radiator's heat flow density is its power divided by its heat area. The default graphic
 * is taken from the candidate whose sizes lie closest to the source.
 */
using System;
using System.Linq;
using Prisarix.Data;
using Prisarix.Heating.DbObjects;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.WS;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// Joints (Prisarix), heating devices (Prisarix.Heating) and the default graphic choice (Prisarix).
    /// </summary>
    public sealed class JointAndHeatingTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so this runs before every test.
        /// The helper registers the service only if it is not already registered.
        /// </summary>
        public JointAndHeatingTests()
        {
            PipingTestData.RegisterPipeKindService();
        }

        [Fact]
        public void NewJointGetsOneBranchPerTubeOfItsType()
        {
            var db = new DataSource(new[] { typeof(DbTubeJoint), typeof(DbPipe) }, 30);
            var joint = (DbTubeJoint)db.DataTypedSources[typeof(DbTubeJoint)].AddNewDataObject().Object;

            // Setting the joint type creates the branches; a tee gets three, each with its own
            // label.
            joint.JointType = PipeJointType.Tee;

            string[] labels = joint.Branches.DbPipeBranches.Select(b => b.BranchLabel).ToArray();
            Assert.Equal(new[] { "1-ая магистраль", "2-ая магистраль", "Отвод" }, labels);
            // New branches have no pipe yet: each id is -1 and the pipe list is empty.
            Assert.All(joint.Branches.DbPipeBranches, b => Assert.Equal(-1, b.DbId));
            Assert.Empty(joint.Branches.Pipes);
        }

        [Fact]
        public void JointBranchesAreStoredAndReadBackWithTheJoint()
        {
            var types = new[] { typeof(DbTubeJoint), typeof(DbPipe) };
            var db = new DataSource(types, 30);
            IDataObject row = db.DataTypedSources[typeof(DbTubeJoint)].AddNewDataObject();
            var joint = (DbTubeJoint)row.Object;
            joint.JointType = PipeJointType.Cross;
            // Only the first branch is changed, so the load has to carry values for each branch
            // and not just the branch count.
            joint.Branches.DbPipeBranches[0].GeomShift = 15;
            row.SaveObject(joint);

            // A unique file name under the temp folder keeps runs apart, and the finally block
            // removes the file even when an assertion fails.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"joint-{Guid.NewGuid():N}.xml");
            try
            {
                DataSourceFile.Save(db, path);
                var loaded = (DbTubeJoint)DataSourceFile.Load(path, types).DataTypedSources[typeof(DbTubeJoint)].DataObjects.Single().Object;

                Assert.Equal(PipeJointType.Cross, loaded.JointType);
                Assert.Equal(4, loaded.Branches.DbPipeBranches.Count);
                Assert.Equal(15, loaded.Branches.DbPipeBranches[0].GeomShift);
                // A cross has four branches, and the label of the fourth one comes back with the
                // loaded joint.
                Assert.Equal("2-ой отвод", loaded.Branches.DbPipeBranches[3].BranchLabel);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void VibrationCompensatorFieldShowsForCompensatorJointsAndNotForManometerOnes()
        {
            var db = new DataSource(new[] { typeof(DbFixtureJoint), typeof(DbPipe) }, 30);
            var joint = (DbFixtureJoint)db.DataTypedSources[typeof(DbFixtureJoint)].AddNewDataObject().Object;
            // The filter type is read from the property's own attribute, so the test follows
            // whichever filter that property names.
            Type filterType = typeof(DbFixtureJoint).GetProperty(nameof(DbFixtureJoint.VibrationCompensator))!
                .GetCustomAttributes(typeof(Prisarix.Kit.Reflection.DynamicPropertyFilterAttribute), false)
                .Cast<Prisarix.Kit.Reflection.DynamicPropertyFilterAttribute>().Single().FilterType;

            joint.JointType = PipeFixtureType.VibrationCompensator;
            // A new filter is built after each change of type, and it takes the joint as its
            // constructor argument.
            Assert.True(((Prisarix.Kit.Reflection.IFilterPropertyProvider)Activator.CreateInstance(filterType, joint)!).Visible);
            joint.JointType = PipeFixtureType.Manometer;
            Assert.False(((Prisarix.Kit.Reflection.IFilterPropertyProvider)Activator.CreateInstance(filterType, joint)!).Visible);
        }

        [Fact]
        public void JointCategoryEndsWithTheJointTypeCaption()
        {
            Assert.Equal("Тройник", PipeJointType.Tee.GetStringValue());
            Assert.Equal("Проходной", ConnectionMethodType.Passage.GetStringValue());
        }

        [Fact]
        public void RadiatorHeatFlowDensityIsPowerPerHeatArea()
        {
            var radiator = new DbRadiator { DbPower = 1000, Length = 1000, Height = 500, Depth = 100 };

            // The expected 1.3 equals the surface area of a box 1 by 0.5 by 0.1 metres. The
            // density is 1000 / 1.3 rounded, which is 769.
            Assert.Equal(1.3, radiator.HeatArea, 6);
            Assert.Equal(Math.Round(1000 / 1.3), radiator.NominalHeatFlowDensity);

            var flat = new DbRadiator { DbPower = 700 };
            // With no sizes set, the density equals the power itself.
            Assert.Equal(700, flat.NominalHeatFlowDensity);
        }

        [Fact]
        public void DefaultGraphicComesFromTheNearestSize()
        {
            var source = new DbBath { Width = 600, Depth = 500, Height = 850 };
            var near = new DbBath { Width = 600, Depth = 450, Height = 850 };
            var far = new DbBath { Width = 650, Depth = 500, Height = 900 };

            // Against the 600 × 500 × 850 source, the near candidate differs only by 50 in depth.
            // The far one differs by 50 in both width and height. The near one wins even though it
            // is listed second.
            DbSizedPipingDevice? best = new DbSizedPipingDefaultGraphicProvider().FindBest(source, new DbSizedPipingDevice[] { far, near });

            Assert.Same(near, best);
        }
    }
}

/*
 * Round-trips three kinds of pipe library records through an XML file. A pipe-kind service is set
 * up and registered with the platform first. A data source built over the three record types then
 * gets a loss table, a pipe that refers to it and a tee joint with one branch shifted. The source
 * is saved, loaded back with the same type list, and the loaded pipe and joint are printed. Last,
 * loading a plain text file must raise an exception, which counts as success.
 */
using System;
using System.IO;
using System.Linq;
using OS;
using Prisarix.Data;
using Prisarix.PipingDB;
using Prisarix.PipingDB.CalcData;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.Example
{
    /// <summary>
    /// Stores a pipe with its loss table and a tee joint with its branches in a data source, saves
    /// it to an XML file, loads it back and prints what it read; then loads a file that is not a
    /// data source.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Passed both to the new data source and to each Load, so the loaded source has the same
        /// typed sources to look records up by.
        /// </summary>
        private static readonly Type[] DataTypes = { typeof(DbPipe), typeof(DbPipePreassureLoss), typeof(DbTubeJoint) };

        private static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "prisarix-example");
            Directory.CreateDirectory(folder);

            // The pipe records ask the platform for the pipe kinds, kept in the user's data folder.
            var pipeKinds = new WsPipeKindService(new UserDataFolder(folder));
            pipeKinds.Initialize();
            pipeKinds.Activate();
            CwPlatform.Register<IWsPipeKindService>(pipeKinds);

            var dataSource = new DataSource(DataTypes, 30);

            // Each record follows the same steps: add a new data object to the typed source, cast
            // its Object, set the fields, then call SaveObject to store the edited object.
            IDataObject tableRow = dataSource.DataTypedSources[typeof(DbPipePreassureLoss)].AddNewDataObject();
            var lossTable = (DbPipePreassureLoss)tableRow.Object;
            lossTable.DbName = "Steel";
            lossTable.List.Add(new DbPipePreassureLossRow { Diameter = 25, Temperature = 95, CoolandFlow = 100, Velocity = 0.1, PreasureLoss = 2 });
            tableRow.SaveObject(lossTable);

            IDataObject pipeRow = dataSource.DataTypedSources[typeof(DbPipe)].AddNewDataObject();
            var pipe = (DbPipe)pipeRow.Object;
            pipe.Diameter = 25;
            pipe.WallThickness = 3.2;
            pipe.OutDiameter = 31.4;
            pipe.PipePreassureLoss = lossTable;
            pipeRow.SaveObject(pipe);

            IDataObject jointRow = dataSource.DataTypedSources[typeof(DbTubeJoint)].AddNewDataObject();
            var joint = (DbTubeJoint)jointRow.Object;
            joint.JointType = PipeJointType.Tee;
            // Index 2 needs at least three branches in the list at this point; the shift set here
            // shows up in the branch printout after loading.
            joint.Branches.DbPipeBranches[2].GeomShift = 15;
            jointRow.SaveObject(joint);

            string path = Path.Combine(folder, "library.xml");
            DataSourceFile.Save(dataSource, path);
            DataSource loaded = DataSourceFile.Load(path, DataTypes);

            // Single throws when the loaded source holds no pipe or more than one, so this also
            // checks that exactly the one saved pipe came back.
            var loadedPipe = (DbPipe)loaded.DataTypedSources[typeof(DbPipe)].DataObjects.Single().Object;
            Console.WriteLine($"Pipe: outer diameter {loadedPipe.OutDiameter} mm, loss table '{loadedPipe.PipePreassureLoss.DbName}' with {loadedPipe.PipePreassureLoss.Rows.Count()} row(s)");

            var loadedJoint = (DbTubeJoint)loaded.DataTypedSources[typeof(DbTubeJoint)].DataObjects.Single().Object;
            Console.WriteLine($"Joint: {loadedJoint.JointType}");
            foreach (var branch in loadedJoint.Branches.DbPipeBranches)
            {
                Console.WriteLine($"  branch '{branch.BranchLabel}', shift {branch.GeomShift}");
            }

            string notADataSource = Path.Combine(folder, "not-a-data-source.txt");
            File.WriteAllText(notADataSource, "pipes: 25 mm");
            try
            {
                DataSourceFile.Load(notADataSource, DataTypes);
                Console.WriteLine("Loaded a file that is not a data source");
                return 1;
            }
            catch (Exception exception)
            {
                Console.WriteLine($"{Path.GetFileName(notADataSource)}: {exception.GetType().Name}: {exception.Message}");
            }

            return 0;
        }

        /// <summary>
        /// The user's data folder for the pipe kinds.
        /// </summary>
        private sealed class UserDataFolder : IApplicationUserDataPath
        {
            public UserDataFolder(string userDataPath)
            {
                UserDataPath = userDataPath;
            }

            public string UserDataPath { get; }
        }
    }
}

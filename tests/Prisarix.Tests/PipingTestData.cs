/*
 * Registers a pipe-kind service with the platform, backed by a fixed folder under the system temp
 * path, and returns whichever instance is registered.
 */
using System;
using System.IO;
using OS;
using Prisarix.PipingDB;
using Prisarix.PipingDB.CalcData;
using Prisarix.Utils;

namespace Prisarix.Tests
{
    /// <summary>
    /// The pipe-kind service the pipe records ask the platform for, over a temporary user folder.
    /// </summary>
    internal static class PipingTestData
    {
        public static IWsPipeKindService RegisterPipeKindService()
        {
            // Later calls find the service already registered and skip this block, so every test
            // that calls this shares one instance.
            if (!CwPlatform.IsRegistered<IWsPipeKindService>())
            {
                var service = new WsPipeKindService(new TempUserData());
                service.Initialize();
                service.Activate();
                CwPlatform.Register<IWsPipeKindService>(service);
            }
            return CwPlatform.ResolveNotNull<IWsPipeKindService>();
        }

        private sealed class TempUserData : IApplicationUserDataPath
        {
            /// <summary>
            /// Every run uses this same folder name, not a separate one per run.
            /// </summary>
            public string UserDataPath { get; } = Path.Combine(Path.GetTempPath(), "prisarix-tests");
        }
    }
}

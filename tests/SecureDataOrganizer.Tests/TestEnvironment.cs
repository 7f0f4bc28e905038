using System;
using System.IO;
using System.Reflection;
using Xunit;

// The program keeps its data in static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// Every test class joins this collection, so the test home is set up before any test runs.
    /// </summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramCollection.Setup>
    {
        public class Setup : IDisposable
        {
            public Setup()
            {
                Assert.NotNull(TestEnvironment.Home);
            }

            public void Dispose()
            {
                Directory.Delete(TestEnvironment.Home, true);
            }
        }
    }

    /// <summary>
    /// Gives the test run its own home folder, so the users file and the registry the program
    /// writes stay out of the real ones.
    /// </summary>
    static class TestEnvironment
    {
        public static readonly string Home = createHome();

        static string createHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "sdo-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
            // Mono keeps the registry under the home the process started with; it is moved here.
            Type registryStore = typeof(Microsoft.Win32.Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            if (registryStore != null)
            {
                registryStore.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(home, ".mono", "registry"));
            }
            // Posts to the client interface (the main window's start-up check for a newer version
            // too) go to this machine, never to the server the code names; nothing listens on 9.
            SecureDataOrganizerApp.RegistryManager.writeRegistryKeyString(SecureDataOrganizerApp.RegistryManager.KEY__CLIENT_INTERFACE_URL, "http://127.0.0.1:9/");
            return home;
        }

        /// <summary>
        /// A new empty folder under the test home.
        /// </summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Home, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}

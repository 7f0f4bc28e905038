using System;
using System.IO;
using Xunit;

// The program keeps its data in static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecureDataOrganizer.Tests
{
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

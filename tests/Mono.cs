/*
 * Starts built tools under mono with extra environment variables, returning captured standard
 * output and exit code, and makes temporary folders for them.
 */
using System.Diagnostics;

namespace Tests
{
    // Starts a built tool with mono as a child process, as a user would.
    static class Mono
    {
        /// <summary>
        /// Four levels up from the test binaries' folder.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        public static (string Output, int ExitCode) Run(string exe, Dictionary<string, string> environment, params string[] args)
        {
            var start = new ProcessStartInfo("mono") { RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(Root, exe));
            foreach (var arg in args)
            {
                start.ArgumentList.Add(arg);
            }
            foreach (var (name, value) in environment)
            {
                // These entries override or add to the environment inherited from the test
                // process.
                start.Environment[name] = value;
            }
            using var process = Process.Start(start)!;
            // Output is read to the end before waiting, so a full pipe buffer cannot block the
            // child.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (output, process.ExitCode);
        }

        public static string NewFolder()
        {
            // A random name under the temp folder, which is not deleted afterwards.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }
    }
}

/*
 * Runs CheckRegistryKey under mono against registry folders made fresh for each run, and checks
 * the message and exit code for present keys, absent keys and rejected arguments.
 */
using Xunit;

namespace Tests
{
    public class CheckRegistryKeyTests
    {
        const string Exe = "003_CheckRegistryKey/bin/Debug/net48/CheckRegistryKey.exe";

        static (string Output, int ExitCode) Run(params string[] args)
        {
            // Each run gets new empty folders, so no registry state leaks between cases.
            var home = Mono.NewFolder();
            var machine = Mono.NewFolder();
            // The folders are created in lower case while the tests ask for mixed-case names, so a
            // pass depends on the key lookup ignoring case.
            Directory.CreateDirectory(Path.Combine(home, ".mono/registry/CurrentUser/software/acme/tools"));
            Directory.CreateDirectory(Path.Combine(machine, "LocalMachine/software/acme"));
            return Mono.Run(Exe, new() { ["HOME"] = home, ["MONO_REGISTRY_PATH"] = machine }, args);
        }

        [Theory]
        [InlineData("/root=HKCU", @"/key=Software\Acme\Tools", "Key was present in the registry", 0)]
        [InlineData("/root=HKLM", @"/key=Software\Acme", "Key was present in the registry", 0)]
        [InlineData("/root=HKCU", @"/key=Software\Acme\Missing", "Key could not be found", 1)]
        public void ReportsWhetherKeyExists(string root, string key, string message, int code)
        {
            var (output, exitCode) = Run(root, key);

            Assert.Equal(message + Environment.NewLine, output);
            Assert.Equal(code, exitCode);
        }

        [Theory]
        [InlineData("/root=HKCU")]
        [InlineData("/KEY=Software", "/root=HKCU")]
        [InlineData("/root=HKCU", "Software")]
        [InlineData("/root=HKCU", "/foo=x")]
        public void WrongArgumentsShowSyntax(params string[] args)
        {
            var (output, exitCode) = Run(args);

            Assert.StartsWith("CheckRegistryKey syntax:", output);
            Assert.Equal(255, exitCode);
        }
    }
}

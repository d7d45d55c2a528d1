/*
 * Runs the built cecho tool under mono and checks its output and exit code, for a valid colour
 * request and for argument lists it must reject.
 */
using Xunit;

namespace Tests
{
    public class CechoTests
    {
        static (string Output, int ExitCode) Run(params string[] args)
        {
            // The kernel32 stub is preloaded into the child mono process through LD_PRELOAD.
            var stub = Path.Combine(Mono.Root, "stubs/kernel32/libkernel32.so");
            return Mono.Run("002_Bravilia/bin/Debug/net48/cecho.exe", new() { ["LD_PRELOAD"] = stub }, args);
        }

        [Fact]
        public void EchoesTextInBrightColourThenRestoresIt()
        {
            var (output, exitCode) = Run("bright", "red", "hello", "world");

            // Expected bytes: the colour escape, each word followed by a space, a newline, then
            // the escape back to 37;40.
            Assert.Equal("\x1b[91;40mhello world " + Environment.NewLine + "\x1b[37;40m", output);
            Assert.Equal(0, exitCode);
        }

        [Theory]
        [InlineData]
        [InlineData("bright")]
        [InlineData("42", "hi")]
        [InlineData("purple", "hi")]
        public void WrongArgumentsShowSyntax(params string[] args)
        {
            var (output, exitCode) = Run(args);

            Assert.StartsWith("cecho syntax:", output);
            Assert.Contains("   Magenta" + Environment.NewLine, output);
            // Rejected input must print no escape sequence at all.
            Assert.DoesNotContain("\x1b", output, StringComparison.Ordinal);
            Assert.Equal(255, exitCode);
        }
    }
}

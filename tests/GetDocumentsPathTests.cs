/*
 * Checks that GetDocumentsPath prints exactly the HOME folder it is given, with no trailing
 * newline, and exits with 0.
 */
using Xunit;

namespace Tests
{
    public class GetDocumentsPathTests
    {
        [Fact]
        public void PrintsHomeFolderWithNoNewline()
        {
            var home = Mono.NewFolder();

            var (output, exitCode) = Mono.Run("001_GetDocumentsPath/bin/Debug/net48/GetDocumentsPath.exe", new() { ["HOME"] = home });

            Assert.Equal(home, output);
            Assert.Equal(0, exitCode);
        }
    }
}

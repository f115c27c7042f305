/*
 * Tests helper functions that need no window: skipping blank lines on a shared enumerator,
 * splitting a key from its value at an equals sign, resolving relative path prefixes against a
 * folder, and reading the version string, each run through Ui.Within with a ten-second limit.
 */
using System.Collections;
using CSPro.Util;
using SaveArrayViewer;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void ReadToNextValidLineSkipsBlankLinesAndReturnsNullWhenExhausted()
        {
            Ui.Within(10, () =>
            {
                // The enumerator is shared by all three calls, so each call resumes after the line
                // it last returned; blank and space-only entries are skipped, and the third call
                // finds only a space left, so it returns null.
                IEnumerator lines = new[] { "", "   ", "a=1", "", "b=2", " " }.GetEnumerator();
                Assert.Equal("a=1", FileFunctions.ReadToNextValidLine(lines).Current);
                Assert.Equal("b=2", FileFunctions.ReadToNextValidLine(lines).Current);
                Assert.Null(FileFunctions.ReadToNextValidLine(lines));
            });
        }

        [Fact]
        public void SplitStringSplitsAtTheFirstEqualsSignOrKeepsTheWholeKey()
        {
            Ui.Within(10, () =>
            {
                FileFunctions.SplitString("File=a=b", out string lhs, out string rhs);
                Assert.Equal(("File", "a=b"), (lhs, rhs));
                FileFunctions.SplitString("File", out lhs, out rhs);
                Assert.Equal(("File", ""), (lhs, rhs));
            });
        }

        [Fact]
        public void RelativeToAbsolutePathResolvesDotAndParentPrefixesOnly()
        {
            Ui.Within(10, () =>
            {
                Assert.Equal(@"C:\a\b\x.dat", FileFunctions.RelativeToAbsolutePath(@"C:\a\b", @".\x.dat"));
                // Each ..\ prefix drops one trailing folder, so C:\a\b loses b and then a, leaving
                // C:\ in front of x.dat; a name with no prefix comes back unchanged.
                Assert.Equal(@"C:\x.dat", FileFunctions.RelativeToAbsolutePath(@"C:\a\b", @"..\..\x.dat"));
                Assert.Equal("x.dat", FileFunctions.RelativeToAbsolutePath(@"C:\a\b", "x.dat"));
            });
        }

        [Fact]
        public void VersionIsTheDisplayedVersion()
        {
            Ui.Within(10, () => Assert.Equal("7.2", Versioning.Version()));
        }
    }
}

using System.IO;
using Honeywell.CPOpen.Tool.ICS.App;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    public class ShellTests
    {
        [Fact]
        public void BadLinesPrintOneLineEachAndTheGateHoldsBackOtherCommands()
        {
            var output = new StringWriter();
            var shell = new Shell(output);
            var ran = 0;
            var accepted = false;
            shell.Add("show", "id", "", args => ran += Shell.IntArgument(args, 0, "id"));
            shell.Add("accept", "", "", args => accepted = true);
            shell.Add("fail", "", "", args => throw new BaseException("inner", "Failed to discover.Try again later."));
            shell.Gate = name => name == "accept" || accepted;

            shell.Run(new StringReader("show 1\naccept\nfoo\nshow\nshow x\nfail\nshow 2\nexit\nshow 4\n"));

            Assert.Equal(2, ran);
            var lines = output.ToString().Split('\n');
            Assert.Equal(5, lines.Length - 1);
            Assert.Contains("Unknown command 'foo'", lines[1]);
            Assert.Contains("show: missing id", lines[2]);
            Assert.Contains("show: id must be a number, not 'x'", lines[3]);
            Assert.Equal("fail: Failed to discover.Try again later.", lines[4].TrimEnd());
        }
    }
}

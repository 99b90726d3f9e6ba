using System.Collections.Generic;
using System.Linq;
using RalvoRix;
using Xunit;

namespace Tests.CmdLine
{
    public class CmdLineTests
    {
        [Theory]
        [InlineData("-autostart")]
        [InlineData("/autostart")]
        [InlineData("-AutoStart")]
        [InlineData("  /AUTOSTART ")]
        [InlineData("-autostartX")]
        public void ExtractArg_matches_dash_or_slash_prefix_in_any_case(string arg)
        {
            ICollection<string> rest;
            string extracted;
            bool found = CmdLineHelper.ExtractArg(new[] { "a", arg, "b" }, " autostart ", out rest, out extracted);

            Assert.True(found);
            Assert.Equal(arg, extracted);
            Assert.Equal(new[] { "a", "b" }, rest.ToArray());
        }

        [Fact]
        public void ExtractArg_returns_the_value_form_and_keeps_the_other_arguments()
        {
            // As the launcher passes it to the client and the service program reads it.
            string[] args = { "-hostingProcessServiceUri:net.pipe://localhost/RestarterService/1", "-autostart", "x" };
            ICollection<string> rest;
            string value;

            Assert.True(CmdLineHelper.ExtractArg(args, "hostingProcessServiceUri", out rest, out value));
            Assert.Equal(args[0], value);
            Assert.True(CmdLineHelper.ExtractArg(rest, "autostart", out rest));
            Assert.Equal(new[] { "x" }, rest.ToArray());
        }

        [Fact]
        public void ExtractArg_without_a_match_or_arguments()
        {
            ICollection<string> rest;
            string value;

            Assert.False(CmdLineHelper.ExtractArg(new[] { "autostart", "-shutdown" }, "autostart", out rest, out value));
            Assert.Equal(string.Empty, value);
            Assert.Equal(new[] { "autostart", "-shutdown" }, rest.ToArray());

            Assert.False(CmdLineHelper.ExtractArg(new string[0], "autostart", out rest));
            Assert.Empty(rest);
        }

        [Fact]
        public void ExtractArg_removes_every_match_and_returns_the_last()
        {
            ICollection<string> rest;
            string value;

            Assert.True(CmdLineHelper.ExtractArg(new[] { "-hostProcess:1", "y", "/hostProcess:2" }, "hostProcess", out rest, out value));
            Assert.Equal("/hostProcess:2", value);
            Assert.Equal(new[] { "y" }, rest.ToArray());
        }
    }
}

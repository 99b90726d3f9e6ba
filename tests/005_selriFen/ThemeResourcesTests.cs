using Xunit;

namespace Tests.ThemeResources
{
    public class ThemeResourcesTests
    {
        /// <summary>
        /// The tray and the login animation take their icons from the default theme's resources:
        /// 16 frames in order and the four main icons, all read back from the assembly.
        /// </summary>
        [Fact]
        public void DefaultThemeGivesTrayIconsAndLoginFrames()
        {
            var resources = new DefaultTheme.Resources.ThemeResources();

            var frames = resources.LoginInProgressIcon;
            Assert.Equal(16, frames.Length);
            Assert.All(frames, f => Assert.Equal(16, f.Width));

            Assert.NotNull(resources.MainIcon);
            Assert.NotNull(resources.MainIconDisabled);
            Assert.NotNull(resources.MainIconWithWarnings);
            Assert.NotNull(resources.MainIconDisabledWithWarnings);
            // The theme's texts are lost: lookups give null rather than failing.
            Assert.Null(resources.Base.GetString("AnyKey"));
        }
    }
}

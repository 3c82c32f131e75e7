using Xunit;
using static Braretix.XpressCompanion.Tests.AppRun;

namespace Braretix.XpressCompanion.Tests
{
    public class AppTests
    {
        [Fact]
        public void TheStartShowsTheListWithItsDrawerAndTabsAndAboutShowsTheVersions()
        {
            var output = Run(NewDevice(), "screen\nmenu About\nscreen\n");

            Assert.Contains("activity: HostActivity", output);
            Assert.Contains("DeviceCompleteScore: 0/0", output);
            Assert.Contains("drawer: Devices*, Email device list, About\n", output);
            Assert.Contains("tabs: Complete*, Incomplete", output);
            Assert.Contains("fragment: AboutFragment", output);
            Assert.Contains("about_app_version_textview: 1.4.0", output);
            Assert.Contains("about_os_version_textview: 9", output);
        }
    }
}

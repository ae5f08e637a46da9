using PelnoVia;
using Xunit;

namespace Tests
{
    // The add-in loads in the host as example/ loads it, and its ribbon's Load (SqlCel_Load) runs.
    public class StartTests
    {
        [Fact]
        public void LoadClearsFilterAndShowsStartOnlySetting()
        {
            Host.Ui(() => { ConfigMethod.ReviseAppsetting("FilterStr", "old", true); ConfigMethod.ReviseAppsetting("StartOnly", "T", true); });
            Host.Restart();
            Assert.Equal("", Host.Ui(() => ConfigMethod.GetAppsetting("FilterStr")));
            Assert.False(Host.Ui(() => Host.Ribbon.ApearStart.Checked));
            Assert.Equal("SqlCel", Host.Ribbon.tab1.Label);
        }
    }
}

/*
 * Runs the client's update check for a running version older than the one the services offer, and
 * checks that the newer version comes back, not enforced, and is named in the detail text.
 */
using System;
using jp.co.lordario.Dratanor.App.UpgradeUtil;
using UpdateInfo_v3 = jp.co.lordario.Dratanor.App.UpgradeUtil.ws.Update.UpdateInfo_v3;
using Xunit;

namespace Services.Tests
{
	/// <summary>The client's update checker against the stand-ins of stubs/WebServices.</summary>
	[Collection("services")]
	public class ServiceTests
	{
		[Fact]
		public void UpdateCheckComparesVersions()
		{
			UpdateInfo_v3 info = new UpgradeChecker().Check(new Version(1, 0, 5, 0));
			Assert.Equal("1.1.0.0", info.NewVersion);
			Assert.False(info.Enforcement);
			Assert.Contains("1.1.0.0", new UpdateDetailInfoModel().GetDetailText(info));
		}
	}
}

/*
 * Covers demo mode without a Connector, the configuration request, parsing of Connector lines, and
 * the signal-bar texture picked by each poor-signal level.
 */
using UnityEngine;
using Xunit;

public class HeadsetTests
{
	[Fact]
	public void ConnectInDemoModeConnectsWithoutTheConnector()
	{
		using var game = new Game("Menu", headset: false);
		Assert.False(game.ThinkGear.IsHeadsetInitialized);
		Assert.Contains("Connect", game.Texts);
		game.Press("Demo mode");
		game.Press("Connect");
		game.Run(1.1f);
		Assert.True(game.ThinkGear.IsDemo);
		Assert.True(game.ThinkGear.IsESenseReady);
		Assert.InRange(game.ThinkGear.headsetData.attention, 1, 100);
		Assert.DoesNotContain("Connect", game.Texts);
		Assert.DoesNotContain("Wave quality", game.Texts);
	}

	[Fact]
	public void ConnectorReadingsShowTheWaveQualityAndItsEndBringsBackConnect()
	{
		using var game = new Game();
		// The exact request sent on connecting: raw output on, JSON format.
		Assert.Equal("{\"enableRawOutput\": true, \"format\": \"Json\"}", game.config);
		Assert.True(game.ThinkGear.IsHeadsetInitialized);
		Assert.True(game.ThinkGear.IsOffHead);
		// A truncated JSON line, ended by \r like any other; the predicate returns at once, and
		// the reading after it must still be parsed.
		game.Send("{\"eSense\":{\"attention\":", d => true);
		game.Reading(0, 53, 47, 1093480, 225713, 29853, 21037, 12330, 10283, 3617, 2549);
		Assert.Equal(53, game.ThinkGear.headsetData.attention);
		Assert.Equal(1093480, game.ThinkGear.headsetData.delta);
		Assert.True(game.ThinkGear.IsESenseReady);
		game.Run(1.1f);
		Assert.Contains("Wave quality", game.Texts);
		Assert.Contains("signal5", game.Texts);
		game.Unplug();
		game.Run(0.1f);
		Assert.False(game.ThinkGear.IsHeadsetInitialized);
		Assert.Contains("Connect", game.Texts);
	}

	[Fact]
	public void SignalBarsFollowThePoorSignalValueAndGoOffTheHead()
	{
		using var game = new Game();
		// Each poor-signal level with the bar texture it should give; the last, 200, counts as off
		// the head and makes eSense not ready.
		foreach (var (poorSignal, texture) in new[] { (0, "signal5"), (25, "signal4"), (51, "signal3"), (78, "signal2"), (107, "signal1"), (200, "signal0") })
		{
			game.Reading(poorSignal, 50, 50);
			game.Run(1);
			Assert.Contains(texture, game.Texts);
		}
		Assert.True(game.ThinkGear.IsOffHead);
		Assert.False(game.ThinkGear.IsESenseReady);
	}
}

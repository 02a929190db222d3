/*
 * Drives Menu's visualizer and the Meters level with sent readings and checks the curve, options
 * menu, power spectrum, raw line, dials and equalizer; the last test checks GraphData alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VisualizerTests
{
	/// <summary>
	/// Near when red, green and blue differ by under 0.05 in sum; alpha is ignored.
	/// </summary>
	static bool Near(Color a, Color b) { return System.Math.Abs(a.r - b.r) + System.Math.Abs(a.g - b.g) + System.Math.Abs(a.b - b.b) < 0.05f; }

	[Fact]
	public void CurveTakesItsShapeAndColourFromTheBandsAndArrowsSwitchVisualizations()
	{
		using var game = new Game("Menu");
		for (int i = 1; i <= 4; i++)
		{
			int falling = 100000 / i;
			// Every band falls as 100000/i except the fifth, lowBeta, which rises as 1000*i, so
			// the curve should take lowBeta's colour, lineColors[4].
			game.Reading(0, 50, 50, falling, falling, falling, falling, 1000 * i, falling, falling, falling);
			game.Run(1);
		}
		game.Run(2);
		var controller = Game.Get<VisualizationController>("Visualizer");
		Assert.True(Near(Game.Get<VisualizationParameters>("Spectrum").lineColors[4], controller.currentColor));
		Assert.True(Near(controller.currentColor, Game.Get<Light>("Light").color));
		var curve = Game.Get<LineRenderer>("MainLine").positions;
		Assert.Equal(2, curve[80].magnitude, 1);
		Assert.Equal(1.2f, curve[0].magnitude, 1);
		Assert.InRange(Engine.objects.Count(g => g.name.StartsWith("Line")), 1, 4);
		// Left gives Aura and right returns to Spectrum, so the two are neighbours in that order.
		game.Key("left");
		game.Run(0.1f);
		Assert.Equal("Aura", Game.Get<GUIText>("Visualization Name").text);
		game.Key("right");
		game.Run(0.1f);
		Assert.Equal("Spectrum", Game.Get<GUIText>("Visualization Name").text);
	}

	[Fact]
	public void EscapeOpensTheOptionsAndEachControlDoesItsJob()
	{
		using var game = new Game("Menu");
		game.Reading(0, 50, 50);
		game.Run(0.6f);
		game.Key("escape");
		Assert.Contains("Options", game.Texts);
		Assert.Contains("menu overlay", game.Texts);
		Assert.True(UserStatus.isMenuDisplayed);
		game.Press("Show data");
		// Show data turns on the field-by-field listing of HeadsetData, drawn as name: value.
		Assert.Contains("attention: 50", game.Texts);
		game.Press("Show axes");
		Assert.False(Game.Get<VisualizerAxes>("Visualizer").enabled);
		Assert.DoesNotContain("axes", game.Texts);
		Assert.DoesNotContain("Meditation sound", game.Texts);

		game.Key("backquote");
		game.Press("Meditation sound");
		game.Run(3);
		var sound = Game.Get<AudioSource>("Meditation Sound Controller");
		Assert.True(sound.isPlaying);
		Assert.InRange(sound.volume, 0.45f, 0.6f);
		// Dragging the slider to 30 sets FramerateLimiter's rate, and its one-second count then
		// shows 30.0 fps.
		game.Drag(30);
		game.Press("Show frame rate");
		game.Run(2.1f);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Contains("30.0 fps", game.Texts);
		game.Press("Reset preferences");
		Assert.Equal(-1, PlayerPrefs.GetInt("fullScreen", -1));
		game.Press("Quit");
		Assert.True(Engine.quit);
		game.Key("escape");
		Assert.DoesNotContain("Options", game.Texts);

		PlayerPrefs.SetInt("fullScreen", 1);
		Application.LoadLevel("Menu");
		game.Run(1.2f);
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void PowerSpectrumAndRawLineFollowTheHeadsetAndEmptyOffTheHead()
	{
		using var game = new Game("Menu");
		game.Reading(0, 50, 50, 100000, 10000, 1000, 1000, 1000, 1000, 100, 100);
		game.Raw(-120);
		game.Run(1.1f);
		var spectrum = Game.Get<PowerSpectrumGraph>("Power Spectrum");
		// The spectrum holds log10 of each band: 100000 gives 5 and 100 gives 2.
		Assert.Equal(5, spectrum.values[0], 3);
		Assert.Equal(2, spectrum.values[7], 3);
		// Bar 2, log10 of 1000 or 3, is 3/5 as high as bar 0 at 5.
		Assert.Equal(0.6f * game.Drawn("bar")[0].rect.Value.height, game.Drawn("bar")[2].rect.Value.height, 1);
		var raw = Game.Get<LineRenderer>("Raw Line").positions;
		// -120 times RawLine's scale of 0.005 is -0.6.
		Assert.Equal(-0.6f, raw[raw.Count - 1].y, 3);
		// Poor signal 200 is off the head, so spectrum values and the newest raw sample drop to 0.
		game.Reading(200, 0, 0);
		game.Run(1.1f);
		Assert.All(spectrum.values, v => Assert.Equal(0, v));
		Assert.Equal(0, raw[raw.Count - 1].y);
	}

	[Fact]
	public void DialsFollowAttentionAndMeditation()
	{
		using var game = new Game("Meters");
		game.Reading(0, 80, 30);
		game.Run(1.1f);
		Assert.Equal(80, Game.Get<ValueDial>("Attention Dial").value);
		Assert.Equal(30, Game.Get<ValueDial>("Meditation Dial").value);
	}

	[Fact]
	public void EqualizerBarsMoveTowardsTheHeadsetsBands()
	{
		using var game = new Game("Meters");
		game.Reading(0, 50, 50, 1000000, 100000, 10000, 10000, 1000, 1000, 100, 100);
		game.Run(4);
		float[] heights = game.Drawn("equalizer bar").Select(d => d.rect.Value.height).ToArray();
		Assert.Equal(8, heights.Length);
		// Both bars ease from 0 at the same rate, so their ratio follows the targets; base-10
		// logs, as on the spectrum, give 6 and 2, or 3 to 1.
		Assert.Equal(3 * heights[7], heights[0], 0);
		game.Reading(200, 0, 0);
		game.Run(4);
		Assert.All(game.Drawn("equalizer bar"), d => Assert.True(d.rect.Value.height < heights[7] / 2));
	}

	[Fact]
	public void GraphDataNormalizesTheNewestFiniteValueOverItsWindow()
	{
		var data = new GraphData(3);
		Assert.Equal(0, data.NormalizedValue);
		data.Add(5);
		Assert.Equal(0, data.NormalizedValue);
		data.Add(10);
		data.Add(float.NegativeInfinity);
		data.Add(float.NaN);
		// Infinity and NaN are dropped, leaving 5 and 10; the newest, 10, is the maximum, so 1.
		Assert.Equal(1, data.NormalizedValue);
		data.Add(7.5f);
		// Window 5, 10, 7.5: (7.5 - 5) / (10 - 5) = 0.5.
		Assert.Equal(0.5f, data.NormalizedValue);
		data.Add(20);
		data.Add(15);
		// Size 3 keeps 7.5, 20, 15: (15 - 7.5) / (20 - 7.5) = 0.6.
		Assert.Equal(0.6f, data.NormalizedValue, 4);
	}
}

/*
 * Runs the screens without a headset and checks what is drawn: the loading screen's move to Menu,
 * the opening banner, help regions, the dock, the language choice, and that every language holds
 * every localized key the sources read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScreensTests
{
	[Fact]
	public void LoadingScreenShowsItsTaglineThenLoadsTheVisualizer()
	{
		using var game = new Game(headset: false);
		game.Run(1);
		Assert.Contains("See your brain at work", game.Texts);
		Assert.Contains("mindwave banner", game.Texts);
		Assert.Contains("(c) NeuroSky, Inc.", game.Texts);
		Assert.Equal("Loading", Application.loadedLevelName);
		// Still loading after 1 s, Menu by 2.1 s.
		game.Run(1.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void OpeningBannerShowsItsTextsPlacedOnTheContentAreaAndFades()
	{
		using var game = new Game("Menu", headset: false);
		Drawn header = game.Drawn("Welcome to the Brainwave Visualizer").Single();
		Assert.Equal(32 + 128 * 0.9f, header.rect.Value.y, 2);
		Assert.Contains("Continue", game.Texts);
		Assert.False(UserStatus.hasBannerDisplayed);
		game.Run(0.6f);
		Assert.True(UserStatus.hasBannerDisplayed);
		Assert.DoesNotContain("Continue", game.Texts);
	}

	[Fact]
	public void ClickOnARegionShowsItsHelpAndPlaysItsClipUntilTheNextClick()
	{
		using var game = new Game("Menu", headset: false);
		game.Run(0.6f);
		var audio = Game.Get<AudioSource>("Help");
		// A click at (900, 60) lands in the signal-quality help region; a later click elsewhere
		// ends help and stops its clip.
		game.Click(900, 60);
		game.Run(0.3f);
		Assert.Contains("Signal quality", game.Texts);
		Assert.Equal("help signalquality", audio.clip.name);
		Assert.True(audio.isPlaying);
		Assert.True(UserStatus.isHelpEnabled);
		game.Click(500, 300);
		game.Run(0.6f);
		Assert.False(audio.isPlaying);
		Assert.False(UserStatus.isHelpEnabled);
		Assert.DoesNotContain("Signal quality", game.Texts);
	}

	[Fact]
	public void DockShowsWhileTheMouseMovesAndItsButtonsLoadTheirLevels()
	{
		using var game = new Game("Menu", headset: false);
		game.Run(0.6f);
		// The click counts as mouse movement, so the dock shows; 2.6 s without input hides it
		// again.
		game.Click(900, 300);
		game.Run(0.1f);
		Assert.Contains("meters icon", game.Texts);
		game.Run(2.6f);
		Assert.DoesNotContain("Meters", game.Texts);
		game.Click(910, 300);
		// Escape opens the options menu, and the dock's entries stay hidden while it is open; the
		// second escape closes it so the dock's Barrels button can be pressed.
		game.Key("escape");
		game.Run(0.1f);
		Assert.DoesNotContain("Meters", game.Texts);
		game.Key("escape");
		game.Run(0.1f);
		game.Press("Barrels");
		game.Run(0.1f);
		Assert.Equal("Barrels", Application.loadedLevelName);
		game.Click(920, 300);
		game.Press("Meters");
		game.Run(0.1f);
		Assert.Equal("Meters", Application.loadedLevelName);
	}

	[Fact]
	public void ChoosingALanguageChangesTheTextsOnScreenUntilItIsReset()
	{
		using var game = new Game("Menu", headset: false);
		game.Key("escape");
		// Backquote shows the advanced options, where the language buttons are.
		game.Key("backquote");
		game.Press("日本語");
		game.Run(0.1f);
		Assert.Contains("接続", game.Texts);
		Assert.Contains("デモモード", game.Texts);
		Assert.Contains("データを表示", game.Texts);
		Assert.Equal(1, PlayerPrefs.GetInt("language", 0));
		game.Press("言語をリセット");
		game.Run(0.1f);
		Assert.Contains("Connect", game.Texts);
		// Resetting deletes the key, so the default -1 comes back.
		Assert.Equal(-1, PlayerPrefs.GetInt("language", -1));
	}

	[Fact]
	public void EveryLanguageHoldsEveryKeyThatTheScriptsAndTheHostRead()
	{
		// Four levels above tests/bin/<configuration>/<framework> is the folder holding src.
		string src = Path.Combine(System.AppContext.BaseDirectory, "../../../../src");
		// Every Content["section"]["key"] lookup written in the sources, plus the help and dock
		// keys, which the host reads.
		var keys = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
			.SelectMany(f => Regex.Matches(File.ReadAllText(f), "Content\\[\"(\\w+)\"\\]\\[\"([\\w-]+)\"\\]").Select(m => (m.Groups[1].Value, m.Groups[2].Value)))
			.Concat(new[] { "visualizer", "signalquality", "dock" }.SelectMany(k => new[] { ("helpheaders", k), ("helpcontent", k) }))
			.Concat(new[] { "visualizer", "meters", "barrels" }.Select(k => ("dockmodes", k))).ToList();
		// Guards against the pattern matching nothing, which would let the loop pass vacuously.
		Assert.True(keys.Count > 40);
		foreach (Localizer.Language language in System.Enum.GetValues(typeof(Localizer.Language)))
		{
			Localizer.SetLanguage(language);
			foreach (var (section, key) in keys)
				Assert.False(string.IsNullOrEmpty(Localizer.Content[section].GetValueOrDefault(key)), language + ": " + section + "/" + key);
		}
		// Restores the default language for later tests.
		Localizer.ResetLanguage();
	}
}

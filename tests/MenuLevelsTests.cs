/*
 * Runs the logo, menu and credits levels and compares the screen text Play.Run returns, which
 * starts with "level N" and then lists what each frame draws. Tests move through menus by clicking
 * button captions and pressing number, Backspace and Escape keys, and check volumes and
 * Application.quitting on the way.
 */
using UnityEngine;
using Xunit;

public class MenuLevelsTests
{
	/// <summary>
	/// Main menu screen text, one line per label or button in draw order; matching a whole screen
	/// to it proves a return to the menu.
	/// </summary>
	private const string MAIN = "Label: And Carry a Big Stick\nButton: Play\nButton: Briefing\nButton: Options\nButton: Credits\nButton: Exit\n";

	[Fact]
	public void LogoScreenLoadsTheMenuAfterItsWait()
	{
		Play.Start(0);
		// Start already ran one frame, so the logo is still up after 299 frames and the menu has
		// loaded by 301.
		Assert.Equal("level 0\n", Play.Run("298"));
		Assert.StartsWith("level 1\n", Play.Run("2"));
	}

	[Fact]
	public void MainMenuShowsItsButtonsAndLoadsTheGameAndCredits()
	{
		Assert.Equal("level 1\n" + MAIN, Play.Start(1));
		Assert.StartsWith("level 2\n", Play.Run("1 click=Play"));
		Play.Start(1);
		Assert.StartsWith("level 2\n", Play.Run("1 key=Alpha1"));
		Play.Start(1);
		Assert.StartsWith("level 3\n", Play.Run("1 click=Credits"));
		Play.Start(1);
		Assert.StartsWith("level 3\n", Play.Run("1 key=Alpha4"));
	}

	[Fact]
	public void BriefingShowsTheTextInItsScrollViewAndGoesBack()
	{
		Play.Start(1);
		Play.Run("1 key=Alpha2");
		string briefing = Play.Run("1");
		Assert.StartsWith("level 1\nLabel: Briefing & Default Controls\nBeginScrollView\nLabel: You are Theodore Roosevelt", briefing);
		Assert.EndsWith("4 - grenades\n5 - FF3K\nEscape - pause/back\nEndScrollView\nButton: Back\n", briefing);
		Play.Run("1 key=Backspace");
		Assert.Equal("level 1\n" + MAIN, Play.Run("1"));
		Play.Run("1 click=Briefing");
		Play.Run("1 click=Back");
		Assert.Equal("level 1\n" + MAIN, Play.Run("1"));
	}

	[Fact]
	public void OptionsVolumeSetsListenerAndMusicAndDefaultRestoresIt()
	{
		Play.Start(1);
		Play.Run("1 key=Alpha3");
		// The listener takes the slider value and the music a tenth of it: 0.4 gives 0.04, and the
		// default 1 gives 0.1.
		Assert.Contains("Label: Volume\nHorizontalSlider: 0.4\n", Play.Run("1 slide=0.4"));
		Play.Run("1");
		AudioSource music = Play.Find("Menu").GetComponent<AudioSource>();
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal(0.04f, music.volume, 5);
		Assert.True(music.isPlaying);
		Play.Run("1 click=Default");
		Assert.Contains("HorizontalSlider: 1\n", Play.Run("1"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0.1f, music.volume, 5);
		Play.Run("1 click=Back");
		Assert.Equal("level 1\n" + MAIN, Play.Run("1"));
	}

	[Fact]
	public void ExitAsksFirstThenNoReturnsAndYesQuits()
	{
		Play.Start(1);
		Assert.Equal("level 1\nLabel: Are You Sure you want to Quit?\nButton: Yes\nButton: No\n", Play.Run("1 key=Escape"));
		Assert.False(Application.quitting);
		Play.Run("1 key=Backspace");
		Assert.Equal("level 1\n" + MAIN, Play.Run("1"));
		Play.Run("1 click=Exit");
		Play.Run("1 click=No");
		// Escape opens the quit prompt from the menu and quits from within it.
		Play.Run("1 key=Escape");
		Assert.False(Application.quitting);
		Play.Run("1 key=Escape");
		Assert.True(Application.quitting);
		Play.Start(1);
		Play.Run("1 click=Exit");
		Play.Run("1 click=Yes");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void CreditsShowEachNameInTurnScrollFadeAndReturnToTheMenu()
	{
		string screen = Play.Start(3);
		Assert.Equal("level 3\nGUIText: \tProject Manager\n\tLead Designer\n\tLevel Designer\n\tLead AI Developer\n\tAssociate Programmer\n\tMini-Sam\n\tCarries the Big Stick\nGUIText: Alex Carter\n", screen);
		GameObject credit = Play.Find("Credits");
		Assert.True(credit.GetComponent<AudioSource>().isPlaying);
		float low = credit.transform.position.y;
		// Counts add up: the name is fully opaque 960 frames in, about half faded 60 later, and
		// the next name shows fully 70 after that.
		Play.Run("600");
		Assert.True(credit.transform.position.y > low + 0.4f);
		Play.Run("360");
		Assert.Equal(1f, credit.GetComponent<GUIText>().color.a);
		Play.Run("60");
		Assert.InRange(credit.GetComponent<GUIText>().color.a, 0.4f, 0.6f);
		Assert.Contains("GUIText: Jordan Blake\n", Play.Run("70"));
		Assert.Equal(1f, credit.GetComponent<GUIText>().color.a);
		// Later names come 1085 frames apart; after the last, level 3 holds 1060 frames and the
		// menu loads within 20 more.
		Assert.Contains("GUIText: Riley Quinn\n", Play.Run("1085"));
		Assert.Contains("GUIText: Morgan Ellis\n", Play.Run("1085"));
		Assert.StartsWith("level 3\n", Play.Run("1060"));
		Assert.StartsWith("level 1\n", Play.Run("20"));
		Assert.Equal("level 1\n" + MAIN, Play.Run("10"));
	}
}

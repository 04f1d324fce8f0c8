/*
 * Exercises the menu, caption, choice and camp scenes through the same GameTest harness. Tests
 * call button handlers by node path and step frames so scene changes take effect. They check panel
 * visibility, the active scene and the save files. Several tests seed files first to steer what a
 * scene shows, such as money, progress and the saved resume scene.
 */
using System.IO;
using Godot;
using Xunit;

// Jobs 1 to 7 and 16: the menus, the opening captions, the choices and the camp's panels.
public class ScreenTests : GameTest
{
	[Fact]
	public void MainMenuSeedsTheSaveAndSwapsPanels()
	{
		// A Game built with no scene starts on the main menu, which seeds gameSaveFile.txt with a
		// fixed value before anything is saved.
		Game game = new Game();
		Assert.Equal("googysilly", Saved("gameSaveFile.txt"));
		game.Call(".", "OnInstructionsPressed");
		Assert.False(game.Get<Control>("Main").Visible);
		Assert.True(game.Get<Control>("Instructions").Visible);
		game.Call(".", "OnBackButtonPressed");
		Assert.True(game.Get<Control>("Main").Visible);
		Assert.False(game.Get<Control>("Instructions").Visible);
		// SaveGame replaces that seed with the main menu's own path.
		game.Call(".", "SaveGame");
		Assert.Equal(Scenes.MainMenu, Saved("gameSaveFile.txt"));
		game.Call(".", "OnQuitButtonPress");
		// Quitting is only seen after a frame.
		game.Step();
		Assert.True(game.Quit);
	}

	[Fact]
	public void MainMenuLoadsTheSavedSceneAndStartsANewGame()
	{
		Game game = new Game();
		// With only the seeded value in the file, LoadGame leaves the main menu in place; once a
		// scene path is saved, it loads that scene.
		game.Call(".", "LoadGame");
		game.Step();
		Assert.Equal(Scenes.MainMenu, game.Scene.SceneFilePath);
		Save("gameSaveFile.txt", Scenes.WeaponChoice);
		game.Call(".", "LoadGame");
		game.Step();
		Assert.Equal(Scenes.WeaponChoice, game.Scene.SceneFilePath);
		game = new Game();
		// OnButtonPressed starts a new game at the exposition scene.
		game.Call(".", "OnButtonPressed");
		game.Step();
		Assert.Equal(Scenes.Exposition, game.Scene.SceneFilePath);
	}

	[Fact]
	public void CaptionsStepOnEachFreshBlockPressAndSpaceSkips()
	{
		Game game = new Game(Scenes.Exposition);
		// Each Block tap advances one caption, and the third tap leaves for the weapon choice;
		// pressing Space for a single frame skips straight there.
		Tap(game, "Block");
		Assert.False(game.Get<Label>("Caption One").Visible);
		Assert.True(game.Get<Label>("Caption Two").Visible);
		Tap(game, "Block");
		Assert.Equal(Scenes.Exposition, game.Scene.SceneFilePath);
		Assert.True(game.Get<Label>("Caption Three").Visible);
		Tap(game, "Block");
		Assert.Equal(Scenes.WeaponChoice, game.Scene.SceneFilePath);

		game = new Game(Scenes.Exposition);
		game.Press("Space");
		game.Step();
		Assert.Equal(Scenes.WeaponChoice, game.Scene.SceneFilePath);
	}

	[Fact]
	public void WeaponChoiceSavesTheWeaponAndGoesToTheFirstSkill()
	{
		// The choice is stored under playerData, so the folder exists before the body enters.
		Directory.CreateDirectory("playerData");
		Game game = new Game(Scenes.WeaponChoice);
		// OnBodyEntered on the Spear node, given the Spear path, saves "Spear" and moves on to the
		// first-skill scene.
		game.Call("Spear", "OnBodyEntered", "Spear");
		game.Step();
		Assert.Equal("Spear", Saved("WeaponChosen.txt"));
		Assert.Equal(Scenes.FirstSkill, game.Scene.SceneFilePath);
	}

	[Fact]
	public void FirstSkillShowsTheWeaponsScreenAndStartsAFreshRun()
	{
		Save("Level.txt", 3);
		Save("AreaOneProgress.txt", 1);
		Game game = Play(Scenes.FirstSkill, "Spear");
		// Only the chosen weapon's panel shows.
		Assert.True(game.Get<Control>("Spear").Visible);
		Assert.False(game.Get<Control>("Sword").Visible);
		// Picking Strong Thrust saves it and resets the run: the seeded progress file is deleted,
		// level 3 drops to 1, and the prologue loads.
		game.Call("Spear", "StrongThrustChosen");
		game.Step();
		Assert.Equal("Strong Thrust", Saved("Chosenability.txt"));
		Assert.False(File.Exists("playerData/AreaOneProgress.txt"));
		Assert.Equal("1", Saved("Level.txt"));
		Assert.Equal(Scenes.Prologue, game.Scene.SceneFilePath);
	}

	[Fact]
	public void CampIsTheResumePointAndShowsOnePanelAtATime()
	{
		Save("Money.txt", 300);
		Game game = Play(Scenes.Camp);
		// Entering the camp records it as the resume scene.
		Assert.Equal(Scenes.Camp, Saved("gameSaveFile.txt"));
		// Opening Explore and then Shop leaves only the Shop panel visible, and the Book panel's
		// close button hides that panel.
		game.Call(".", "ExploreButton");
		game.Call(".", "ShopButton");
		Assert.True(game.Get<Control>("Shop Panel").Visible);
		Assert.False(game.Get<Control>("Explore Panel").Visible);
		game.Call("Book Panel", "OnCloseButton");
		Assert.False(game.Get<Control>("Book Panel").Visible);
	}

	[Fact]
	public void AreaOneTwoOpensOnlyAfterTheBoss()
	{
		Save("Money.txt", 300);
		Game game = Play(Scenes.Camp);
		game.Step();
		// Area 1-2 is hidden with no progress file and shown once progress 1 is seeded and the
		// camp started again; its handler then loads that area.
		Assert.False(game.Get<Control>("Explore Panel/Levels/Area 1-2").Visible);
		Save("AreaOneProgress.txt", 1);
		game = Play(Scenes.Camp);
		game.Step();
		Assert.True(game.Get<Control>("Explore Panel/Levels/Area 1-2").Visible);
		game.Call("Explore Panel", "ExploreAreaOnETWO");
		game.Step();
		Assert.Equal(Scenes.AreaOneTwo, game.Scene.SceneFilePath);
	}

	[Fact]
	public void ShopSellsPotionsAndTheHunterWeaponForMoney()
	{
		Save("Money.txt", 300);
		Save("potCount.txt", 2);
		Game game = Play(Scenes.Camp);
		// Before any purchase, WeaponId.txt holds a number other than 1165.
		Assert.True(int.TryParse(Saved("WeaponId.txt"), out int placeholder) && placeholder != 1165);
		game.Call(".", "ShopButton");
		game.Step();
		// For the default sword, only the sword's weapon-specific item shows.
		Assert.True(game.Get<Control>("Shop Panel/Weapon Specific/Sword").Visible);
		Assert.False(game.Get<Control>("Shop Panel/Weapon Specific/Spear").Visible);
		// A potion costs 140 here: 300 money becomes 160, 2 pots become 3, and the panel label
		// shows the new money.
		game.Call("Shop Panel", "BuyHealthPotions");
		Assert.Equal("160", Saved("Money.txt"));
		Assert.Equal("3", Saved("potCount.txt"));
		Assert.Equal("Money: 160", game.Get<Label>("Shop Panel/Money").Text);
		// With 160 money the hunter weapon is refused and money and weapon id stay unchanged; with
		// 2000 it sells for exactly 2000, leaving 0 and id 1165.
		game.Call("Shop Panel", "BuyHunterWeapon");
		Assert.Equal("160", Saved("Money.txt"));
		Assert.Equal(placeholder.ToString(), Saved("WeaponId.txt"));

		Save("Money.txt", 2000);
		game = Play(Scenes.Camp);
		game.Call("Shop Panel", "BuyHunterWeapon");
		Assert.Equal("1165", Saved("WeaponId.txt"));
		Assert.Equal("0", Saved("Money.txt"));
	}
}

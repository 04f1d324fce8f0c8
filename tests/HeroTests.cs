/*
 * Drives whole scenes through the shared Game harness from GameTest. Each test seeds save files
 * with Save and then starts a scene with Play or new Game. It feeds input with Press, Release, Tap
 * and Step, and invokes handlers by node path with Call. It then checks node state and the files
 * read back with Saved. Seeding always comes before Play, so the scene starts with those values on
 * disk.
 */
using System.IO;
using System.Linq;
using Godot;
using Xunit;

// Jobs 8 to 10 and 12 to 15: the level's start, both heroes, the HUD, the pause, death and exit.
public class HeroTests : GameTest
{
	[Fact]
	public void LevelSpawnsTheSavedHeroAndOnlyTheEnabledEnemies()
	{
		// The extra arguments pick the weapon and ability, and the spear choice must yield a
		// PlayerScriptSpear at HeroPath.
		Game game = Play(Scenes.AreaOneTwo, "Spear", "Strong Thrust");
		Assert.IsType<PlayerScriptSpear>(game.Get<Node>(HeroPath));
		Node enemies = game.Get<Node>("Enemies");
		Assert.NotEqual(0, enemies.GetChildCount());
		// Every child under Enemies must be a Goblin, so any other enemy type left there fails;
		// the count check above keeps an empty node from passing vacuously.
		Assert.All(Enumerable.Range(0, enemies.GetChildCount()), i => Assert.IsType<Goblin>(enemies.GetChild(i)));
	}

	[Fact]
	public void SwordHeroLoadsItsLevelMovesAttacksAndLevelsUp()
	{
		Save("Level.txt", 2);
		Game game = Play(Scenes.Prologue);
		PlayerScript hero = game.Get<PlayerScript>(HeroPath);
		// With level 2 saved, the hero starts at 1000 health and 500 damage.
		Assert.Equal(1000, hero.health);
		Assert.Equal(500, hero.damage);
		SlimeEnemy slime = SlimeOnHero(game);
		// Health is reset so the hit is measured from a known value: one frame of attack takes
		// 1000 down to 500.
		slime.health = 1000;
		game.Press("attack");
		game.Step();
		game.Release("attack");
		Assert.Equal(500, slime.health);
		Assert.True(hero.IsInGroup("Player Attack"));
		// After 60 frames the attack flag has cleared and the hero is in the Player group.
		game.Step(60);
		Assert.False(hero.isAttacking);
		Assert.True(hero.IsInGroup("Player"));

		// 300 experience at level 2 is enough for one level-up by the next frame: level becomes 3
		// and experience resets to 0.
		hero.Experience = 300;
		game.Press("move_right");
		game.Step();
		Assert.True(hero.Position.X > 0);
		Assert.Equal("Walk right", hero.GetNode<AnimatedSprite2D>("AnimatedSprite2D").Animation.ToString());
		Assert.Equal(3, hero.level);
		Assert.Equal(0, hero.Experience);

		float health = hero.health;
		// A slime contact costs 100 health; after Block is tapped, a second contact costs nothing
		// and health stays at the first reduced value.
		game.Call(HeroPath, "OnEnemyEntersCollision", "Slime");
		Assert.Equal(health - 100, hero.health);
		Tap(game, "Block");
		game.Call(HeroPath, "OnEnemyEntersCollision", "Slime");
		Assert.Equal(health - 100, hero.health);
	}

	[Fact]
	public void SwordAbilitiesPotionAndDeath()
	{
		Save("potCount.txt", 1);
		Game game = Play(Scenes.SwordHero);
		PlayerScript hero = (PlayerScript)game.Scene;
		Tap(game, "Ability one");
		// Ability one with the default ability adds a PowerSwordStrike child to the hero.
		Assert.Contains(Enumerable.Range(0, hero.GetChildCount()), i => hero.GetChild(i) is PowerSwordStrike);

		// A potion refills the hero from 100 below baseHealth back to baseHealth and uses up the
		// single seeded pot.
		hero.health = hero.baseHealth - 100;
		Tap(game, "usePotion");
		Assert.Equal(hero.baseHealth, hero.health);
		Assert.Equal(0, hero.numberOfPots);

		game = Play(Scenes.SwordHero, ability: "Burst of Hate");
		hero = (PlayerScript)game.Scene;
		// After 601 frames Burst of Hate is used: moveSpeed becomes 450 and damage 500, and 300
		// frames later they are back at 150 and 300.
		game.Step(601);
		Tap(game, "Ability one");
		Assert.Equal(450, hero.moveSpeed);
		Assert.Equal(500, hero.damage);
		game.Step(300);
		Assert.Equal(150, hero.moveSpeed);
		Assert.Equal(300, hero.damage);

		// At zero health the next frame writes the current level, 4, to Level.txt and removes the
		// hero from the tree.
		hero.level = 4;
		hero.health = 0;
		game.Step();
		Assert.Equal("4", Saved("Level.txt"));
		Assert.False(hero.IsInsideTree());
	}

	[Fact]
	public void SpearHeroTakesTheHunterWeaponThrustsAndDashesBack()
	{
		// 1165 is the weapon id that BuyHunterWeapon saves in the shop test; here it gives the
		// spear hero 800 damage.
		Save("WeaponId.txt", 1165);
		Game game = Play(Scenes.SpearHero, "Spear", "Strong Thrust");
		PlayerScriptSpear hero = (PlayerScriptSpear)game.Scene;
		Assert.Equal(800, hero.damage);
		game.Press("move_right");
		game.Press("move_up");
		game.Step();
		// Holding right and up together moves diagonally: X grows and Y shrinks, since Godot's Y
		// axis points down.
		Assert.True(hero.Position.X > 0 && hero.Position.Y < 0);
		game.Release("move_right");
		game.Release("move_up");
		Tap(game, "Ability one");
		// Strong Thrust puts the AttackObjectHandler on RigidBody2D into its attack state.
		Assert.True(game.Get<AttackObjectHandler>("RigidBody2D").isInAttackState);

		Tap(game, "move_right");
		// During the dash the mask reads 2, and after 40 frames both layer and mask read 1.
		Tap(game, "Dash");
		Assert.Equal(2u, hero.CollisionMask);
		game.Step(40);
		Assert.Equal(1u, hero.CollisionLayer);
		Assert.Equal(1u, hero.CollisionMask);
	}

	[Fact]
	public void HudFollowsTheHero()
	{
		Save("Level.txt", 2);
		Game game = Play(Scenes.SwordHero);
		PlayerScript hero = (PlayerScript)game.Scene;
		// Money and health are set after the scene starts and show in the HUD after one Step, next
		// to the saved level.
		hero.Money = 250;
		hero.health = 640;
		game.Step();
		Assert.Equal("Level: 2", game.Get<Label>("HUD/Level").Text);
		Assert.Equal("Money: 250", game.Get<Label>("HUD/Money").Text);
		Assert.Equal("EXP: 0", game.Get<Label>("HUD/EXP").Text);
		Assert.True(game.Get<Label>("HUD/Potions").Visible);
		Assert.Equal(640, game.Get<ProgressBar>("HUD/HealthBar").Value);
	}

	[Fact]
	public void PauseMenuOpensClosesSavesAndLeaves()
	{
		Game game = Play(Scenes.Prologue);
		Control menu = game.Get<Control>(HeroPath + "/Pause Menu/Control");
		game.Press("open_menu");
		// Holding open_menu over two frames opens the menu; the key is released and a frame
		// stepped before the next tap, which closes it.
		game.Step(2);
		Assert.True(menu.Visible);
		game.Release("open_menu");
		game.Step();
		Tap(game, "open_menu");
		Assert.False(menu.Visible);

		game.Get<PlayerScript>(HeroPath).Money = 321;
		// OnSave writes the hero's money and the current scene path as the resume point.
		game.Call(HeroPath + "/Pause Menu", "OnSave");
		Assert.Equal("321", Saved("Money.txt"));
		Assert.Equal(Scenes.Prologue, Saved("gameSaveFile.txt"));
		game.Call(HeroPath + "/Pause Menu", "OnBackToMenu");
		game.Step();
		Assert.Equal(Scenes.MainMenu, game.Scene.SceneFilePath);
	}

	[Fact]
	public void DeathMenuShowsOnceTheHeroIsGone()
	{
		Game game = Play(Scenes.Prologue);
		game.Step();
		// The death menu stays hidden while the hero lives and shows within two frames of health
		// reaching zero.
		Assert.False(game.Get<Control>("Death Menu").Visible);
		game.Get<PlayerScript>(HeroPath).health = 0;
		game.Step(2);
		Assert.True(game.Get<Control>("Death Menu").Visible);
		game.Call("Death Menu", "OnBackToCamp");
		game.Step();
		Assert.Equal(Scenes.Camp, game.Scene.SceneFilePath);
	}

	[Fact]
	public void LevelExitSavesTheHeroAndLeavesOnlyForTheHero()
	{
		Game game = Play(Scenes.Prologue);
		game.Get<PlayerScript>(HeroPath).Money = 777;
		// An area given the Enemies path leaves the scene unchanged; only the hero's path saves
		// the 777 money and moves to the camp.
		game.Call("Exit", "OnAreaEntered", "Enemies");
		game.Step();
		Assert.Equal(Scenes.Prologue, game.Scene.SceneFilePath);
		game.Call("Exit", "OnAreaEntered", HeroPath);
		game.Step();
		Assert.Equal("777", Saved("Money.txt"));
		Assert.Equal(Scenes.Camp, game.Scene.SceneFilePath);
	}
}

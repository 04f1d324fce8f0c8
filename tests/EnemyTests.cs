/*
 * Plays enemy fights frame by frame through Game. Each test starts a level with saved choices and
 * adds enemy instances beside the level's own. It wires them to the hero with the calls their
 * signals would make, then steps frames and checks health, rewards, saved progress and fire walls.
 */
using Godot;
using Xunit;

// Job 11: slimes, fire slimes and goblins against the sword and spear heroes.
public class EnemyTests : GameTest
{
	[Fact]
	public void SlimeChasesHitsEveryTwoSecondsAndPaysOnDeath()
	{
		Game game = Play(Scenes.Prologue);
		PlayerScript hero = game.Get<PlayerScript>(HeroPath);
		// Added instances sit under the level root, so their root names (Slime, Fire Slime,
		// Goblin) serve as their paths for Call.
		SlimeEnemy slime = SlimeOnHero(game);
		Node2D[] enemies = { slime, Add<FireSlime>(game, Scenes.FireSlimeScene), Add<Goblin>(game, Scenes.GoblinScene) };
		game.Call("Fire Slime", "OnPlayerEntered", HeroPath);
		game.Call("Goblin", "OnPlayerEntered", HeroPath);
		foreach (Node2D enemy in enemies)
		{
			enemy.Position = new Vector2(600, 300);
			enemy.Set("canUse", 3);
		}
		hero.canbeHit = true;
		float health = hero.health;
		game.Step();
		// A roll of 3 waits for the ability's cooldown: each chases at its base speed.
		Assert.All(enemies, enemy => Assert.Equal(600 - 200 * Game.Frame, enemy.Position.X, 3));
		// The hero's health is checked at 125, 225 and 255 frames in all: one 20-point hit by the
		// first mark, no more by the second, and the next by the third, two seconds being 120
		// frames.
		game.Step(124);
		Assert.Equal(health - 20, hero.health);
		game.Step(100);
		Assert.Equal(health - 20, hero.health);
		game.Step(30);
		Assert.Equal(health - 40, hero.health);

		// One frame after health reaches zero, experience and money are checked against ranges,
		// the slime is out of the tree and a potion sits under the level root.
		slime.health = 0;
		game.Step();
		Assert.InRange(hero.Experience, 45, 69);
		Assert.InRange(hero.Money, 150, 199);
		Assert.False(slime.IsInsideTree());
		Assert.True(game.Get<Node>("Health Potion").IsInGroup("HealthPotion"));
	}

	[Theory]
	[InlineData("Sword", "Sword of Power")]
	[InlineData("Spear", "Strong Thrust")]
	public void BossDeathOpensAreaOneTwo(string weapon, string ability)
	{
		Game game = Play(Scenes.AreaOneOne, weapon, ability);
		game.Call("Boss", "OnPlayerEntered", HeroPath);
		game.Get<SlimeEnemy>("Boss").health = 0;
		game.Step();
		Assert.Equal("1", Saved("AreaOneProgress.txt"));
	}

	[Fact]
	public void HunterWeaponToughensEnemiesWithoutWeakeningTheHero()
	{
		Save("WeaponId.txt", 1165);
		Game game = Play(Scenes.Prologue);
		PlayerScript hero = game.Get<PlayerScript>(HeroPath);
		SlimeEnemy slime = SlimeOnHero(game);
		Assert.Equal(1300, slime.health);
		Assert.Equal(1800, Add<FireSlime>(game, Scenes.FireSlimeScene).health);
		Assert.Equal(4200, Add<Goblin>(game, Scenes.GoblinScene).health);
		game.Press("attack");
		game.Step();
		// One attack frame takes 1300 - 550 and leaves 750, while the hero's damage stays at 800.
		Assert.Equal(1300 - (800 - 250), slime.health);
		Assert.Equal(800, hero.damage);
	}

	[Fact]
	public void FireSlimeHitsOnContactAndItsWallFreesItselfAfterTenSeconds()
	{
		Game game = Play(Scenes.Prologue);
		PlayerScript hero = game.Get<PlayerScript>(HeroPath);
		FireSlime fireSlime = Add<FireSlime>(game, Scenes.FireSlimeScene);
		game.Call("Fire Slime", "OnPlayerEntered", HeroPath);
		game.Call("Fire Slime", "OnHitTaken", HeroPath);
		float health = hero.health;
		game.Step(61);
		Assert.Equal(health - 20, hero.health);
		FireWallScript wall = null;
		for (int i = 0; i < 900 && wall == null; i++)
		{
			game.Step();
			wall = fireSlime.GetChild(fireSlime.GetChildCount() - 1) as FireWallScript;
		}
		Assert.False(fireSlime.canUseFireWall);
		// The wall still stands after 590 more frames and is gone within 20 more, so it lasts
		// about 600 frames, or ten seconds at 1/60 s each.
		game.Step(590);
		Assert.True(wall.IsInsideTree());
		for (int i = 0; i < 20 && wall.IsInsideTree(); i++)
		{
			game.Step();
		}
		Assert.False(wall.IsInsideTree());
		Assert.True(fireSlime.canUseFireWall);
	}
}

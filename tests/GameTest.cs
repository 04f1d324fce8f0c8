/*
 * Gives each test a fresh temporary working folder, writes the playerData choices the scripts
 * read, and starts or extends a Game. Since the working directory and the input and resource
 * caches are process-wide, tests run one at a time.
 */
using System;
using System.IO;
using Godot;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays in a fresh working folder, since the scripts keep their progress under a
// relative playerData/.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Relative to the level root: the hero scene's root, named Player, under spawnPlayer.
	/// </summary>
	protected const string HeroPath = "Player Spawner/spawnPlayer/Player";
	readonly string home = Environment.CurrentDirectory;
	readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected GameTest()
	{
		Environment.CurrentDirectory = folder;
	}

	public void Dispose()
	{
		Environment.CurrentDirectory = home;
		Directory.Delete(folder, true);
	}

	protected static void Save(string file, object value)
	{
		Directory.CreateDirectory("playerData");
		File.WriteAllText("playerData/" + file, value.ToString());
	}

	protected static string Saved(string file) => File.ReadAllText("playerData/" + file);

	/// <summary>
	/// The choices are written before new Game, so they are in place before any script's _Ready
	/// runs in its constructor.
	/// </summary>
	protected static Game Play(string scene, string weapon = "Sword", string ability = "Sword of Power")
	{
		Save("WeaponChosen.txt", weapon);
		Save("Chosenability.txt", ability);
		return new Game(scene);
	}

	protected static T Add<T>(Game game, string scene) where T : Node
	{
		T node = GD.Load<PackedScene>(scene).Instantiate<T>();
		game.Scene.AddChild(node);
		return node;
	}

	// A slime chasing and touching the hero of the current level.
	protected static SlimeEnemy SlimeOnHero(Game game)
	{
		SlimeEnemy slime = Add<SlimeEnemy>(game, Scenes.SlimeScene);
		game.Call("Slime", "OnPlayerEntered", HeroPath);
		game.Call("Slime", "OnHitTaken", HeroPath);
		return slime;
	}

	/// <summary>
	/// The action reads as just pressed in the first step and as just released in the second.
	/// </summary>
	protected static void Tap(Game game, string action)
	{
		game.Press(action);
		game.Step();
		game.Release(action);
		game.Step();
	}
}

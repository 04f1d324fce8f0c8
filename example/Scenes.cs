// The scene trees that the game's .tscn files would hold, each registered at its res:// path, as
// the engine would load them: only the nodes that the scripts look up, with the exported values,
// groups and visibility a scene file would set.
using Godot;

/// <summary>
/// Register has to run before any of these paths is loaded; Game's constructor calls it first.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each path is only a cache key; Instantiate copies it into the root's SceneFilePath.
	/// </summary>
	public const string MainMenu = "res://Menus/main_menu.tscn";
	public const string Exposition = "res://Scene structure/Exposition/exposition_one.tscn";
	public const string WeaponChoice = "res://Scene structure/Weapon/choose_weapon.tscn";
	public const string FirstSkill = "res://ChooseFirstSkill.tscn";
	public const string Prologue = "res://Scene structure/Prologue/prologue_area.tscn";
	public const string Camp = "res://Scene structure/Camp/camp.tscn";
	public const string AreaOneOne = "res://Scene structure/Area one/area_1_1.tscn";
	public const string AreaOneTwo = "res://Scene structure/Area one/area_1_2.tscn";
	public const string SwordHero = "res://player/Player (sword).tscn";
	public const string SpearHero = "res://player/Player (Spear).tscn";
	public const string StrikeScene = "res://player/power_sword_strike.tscn";
	public const string SlimeScene = "res://Enemies/slime.tscn";
	public const string FireSlimeScene = "res://Enemies/fire_slime.tscn";
	public const string GoblinScene = "res://Enemies/goblin.tscn";
	public const string FireWallScene = "res://Enemies/fire_wall.tscn";
	public const string PotionScene = "res://Items/health_potion.tscn";

	/// <summary>
	/// The order of the Add calls doesn't matter: the GD.Load calls sit inside the builders and run
	/// only at Instantiate, once every path is registered.
	/// </summary>
	public static void Register()
	{
		// Instructions starts hidden; newGame gets the Exposition path.
		Add(MainMenu, () => Make<MenuScript>("Main Menu",
			Make<Control>("Main", Make<Button>("PlayButton")),
			Make<Control>("Instructions").Hidden()).With("newGame", Exposition));
		Add(Exposition, () =>
		{
			// Only the first caption starts visible, and the same Label objects are both children
			// and the values of the label fields.
			Label one = Make<Label>("Caption One"), two = Make<Label>("Caption Two").Hidden(), three = Make<Label>("Caption Three").Hidden();
			return Make<ExpsitionSceneOne>("Exposition", one, two, three)
				.With("labelOne", one).With("labelTwo", two).With("labelThree", three).With("nextScene", WeaponChoice);
		});
		Add(WeaponChoice, () => Make<Node2D>("Choose Weapon",
			Make<ChooseWeapon>("Sword").With("weapon", "Sword").At(-100, 0),
			Make<ChooseWeapon>("Spear").With("weapon", "Spear").At(100, 0)));
		Add(FirstSkill, () =>
		{
			Control sword = Make<Prolouguechooseability>("Sword").With("nextScene", Prologue);
			Control spear = Make<Prolouguechooseability>("Spear").With("nextScene", Prologue);
			return Make<DecideWhichScreen>("Choose First Skill", sword, spear).With("sword", sword).With("spear", spear);
		});
		// Five slimes here; the two areas below have twenty enemies each.
		Add(Prologue, () => Level("Prologue", slimes: true, goblins: false, count: 5));
		Add(AreaOneOne, () =>
		{
			// A slime flagged isBoss at (1000, 300), renamed Boss so the tests reach it by that
			// path from the level root.
			SlimeEnemy boss = GD.Load<PackedScene>(SlimeScene).Instantiate<SlimeEnemy>().With("isBoss", true).At(1000, 300);
			boss.Name = "Boss";
			return Adopt(Level("Area 1-1", slimes: true, goblins: false, count: 20), boss);
		});
		Add(AreaOneTwo, () => Level("Area 1-2", slimes: false, goblins: true, count: 20));
		// Only the Book panel starts visible, and ShowLevels holds the hidden Area 1-2 tile
		// itself.
		Add(Camp, () =>
		{
			TextureRect areaOneTwo = Make<TextureRect>("Area 1-2").Hidden();
			Label money = Make<Label>("Money");
			return Make<CampScreen>("Camp",
				Make<ExploreMenuScript>("Explore Panel",
					Make<ShowLevels>("Levels", Make<TextureRect>("Area 1-1"), areaOneTwo).With("areaOnetwo", areaOneTwo))
					.With("areaOneone", AreaOneOne).With("areaOnetwo", AreaOneTwo).Hidden(),
				Make<ShopPanel>("Shop Panel",
					Make<Control>("Weapon Specific", Make<TextureRect>("Sword").Hidden(), Make<TextureRect>("Spear").Hidden()),
					money).With("moneyText", money).Hidden(),
				Make<BookScript>("Book Panel"));
		});
		// The values 5.0 and 10.0 go in as doubles; Variant.To converts them with
		// Convert.ChangeType if the field has another numeric type.
		Add(SwordHero, () => Hero(Make<PlayerScript>("Player").With("powerSwordStrike", GD.Load<PackedScene>(StrikeScene))
			.With("abilityOneDuration", 5.0).With("abilityOneCooldown", 10.0), "playerScript", "swordPlayer"));
		// The handler and HUD field and the pause menu's field are both named spearPlayer.
		Add(SpearHero, () => Hero(Make<PlayerScriptSpear>("Player"), "spearPlayer", "spearPlayer"));
		Add(StrikeScene, () => Make<PowerSwordStrike>("Power Sword Strike").Grouped("PowerSword"));
		// Every enemy also gets boostedSpeed 300 and its group, which the fire slime shares with
		// the slimes.
		Add(SlimeScene, () => Enemy(Make<SlimeEnemy>("Slime"), "Slime").With("healthPot", GD.Load<PackedScene>(PotionScene)));
		Add(FireSlimeScene, () => Enemy(Make<FireSlime>("Fire Slime"), "Slime").With("fireWall", GD.Load<PackedScene>(FireWallScene)));
		Add(GoblinScene, () => Enemy(Make<Goblin>("Goblin"), "Goblin").With("healthPot", GD.Load<PackedScene>(PotionScene)));
		Add(FireWallScene, () => Make<FireWallScript>("Fire Wall").Grouped("FlameWall"));
		// Named in full: a plain Area2D with no script, known only by its group.
		Add(PotionScene, () => Make<Godot.Area2D>("Health Potion").Grouped("HealthPotion"));
	}

	// A level: the hero spawns under spawnPlayer, the enemies under the spawner, the exit leads to the camp.
	static Node Level(string name, bool slimes, bool goblins, int count) => Make<Node2D>(name,
		Make<SpawnPlayer>("Player Spawner", Make<Node2D>("spawnPlayer").At(100, 300)).With("placeBelow", "spawnPlayer"),
		Make<SpawnEnemies>("Enemies").With("slime", GD.Load<PackedScene>(SlimeScene)).With("fireSlime", GD.Load<PackedScene>(FireSlimeScene))
			.With("Goblin", GD.Load<PackedScene>(GoblinScene)).With("slimes", slimes).With("goblins", goblins).With("enemyNumber", count)
			.With("Xmargin", 300).With("Ymargin", 100).With("Width", 1000).With("Height", 600),
		Make<Area2D>("Exit").With("nextScene", Camp).At(1100, 300),
		Make<DeathMenu>("Death Menu").Hidden());

	// A hero with its attack body, HUD and pause menu, each pointing at the hero itself.
	static Node Hero(CharacterBody2D hero, string heroField, string pauseField)
	{
		// Adopt returns the hero, so Grouped puts the hero itself in Player; heroField and
		// pauseField point the children back at it.
		return Adopt(hero, Make<AnimatedSprite2D>("AnimatedSprite2D"), Make<CollisionShape2D>("CollisionShape2D"),
			Make<AttackObjectHandler>("RigidBody2D").With(heroField, hero),
			Make<PlayerUI>("HUD", Make<ProgressBar>("HealthBar"), Make<ProgressBar>("Skill Cooldown"), Make<Label>("Level"),
				Make<Label>("Money"), Make<Label>("EXP"), Make<Label>("Potions").Hidden()).With(heroField, hero),
			Make<PauseMenu>("Pause Menu", Make<Control>("Control")).With(pauseField, hero)).Grouped("Player");
	}

	static T Enemy<T>(T enemy, string group) where T : CharacterBody2D => Adopt(enemy, Make<AnimatedSprite2D>("AnimatedSprite2D"),
		Make<ProgressBar>("ProgressBar"), Make<CollisionShape2D>("CollisionShape2D")).With("boostedSpeed", 300).Grouped(group);

	/// <summary>
	/// Each Instantiate runs build again, so every instance is a new tree; a later Add under the
	/// same path replaces the cache entry.
	/// </summary>
	static void Add(string path, System.Func<Node> build) => new PackedScene(build).TakeOverPath(path);

	/// <summary>
	/// Children are attached outside any tree, so no _Ready runs until the whole scene joins the
	/// root, and then children run before parents.
	/// </summary>
	static T Make<T>(string name, params Node[] children) where T : Node, new() => Adopt(new T { Name = name }, children);

	static T Adopt<T>(T node, params Node[] children) where T : Node
	{
		foreach (Node child in children)
		{
			node.AddChild(child);
		}
		return node;
	}

	/// <summary>
	/// Set searches fields, then properties, public or not, from the node's type upward; a name
	/// found nowhere throws ArgumentException out of the builder.
	/// </summary>
	static T With<T>(this T node, string property, Variant value) where T : GodotObject
	{
		node.Set(property, value);
		return node;
	}

	static T Hidden<T>(this T node) where T : CanvasItem
	{
		node.Visible = false;
		return node;
	}

	/// <summary>
	/// Group names compare exactly, case included.
	/// </summary>
	static T Grouped<T>(this T node, string group) where T : Node
	{
		node.AddToGroup(group);
		return node;
	}

	/// <summary>
	/// Sets the local Position: under a 2D parent at (50, 0), At(100, 300) puts the node globally
	/// at (150, 300).
	/// </summary>
	static T At<T>(this T node, float x, float y) where T : Node2D
	{
		node.Position = new Vector2(x, y);
		return node;
	}
}

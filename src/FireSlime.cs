/*
 * Runs an enemy slime that chases a player body entering its area, trades contact damage with it
 * and pays out experience and money when its health reaches zero. _Ready scales stats from the
 * player's level and a saved weapon id. _Process does the per-frame work: timed contact hits,
 * taking player hits, a randomly triggered speed ability, an occasional fire wall, death rewards
 * and movement. The On… handlers set target, the player references and CanHitWhileColliding, which
 * _Process reads.
 */
using Godot;
using System;

public partial class FireSlime : CharacterBody2D
{
	Vector2 velocity = Vector2.Zero;
	[Export] int Speed = 200;
	Node2D target;
	AnimatedSprite2D animatedSprite;
	[Export] public int health = 800;
	public bool canUseFireWall = true;
	int damage = 20;
	[Export] public int attack = 200;
	[Export] int boostedSpeed;
	[Export] public PackedScene fireWall;
	[Export] int increasedDefense;
	int baseSpeed;
	int baseDamage;
	bool isMoving;
	[Export] PlayerScript playerScript;
	[Export] PlayerScriptSpear spearPlayer;
	ProgressBar progressBar;
	bool isUsingAbility;
	bool shouldChoose;
	bool CanHitWhileColliding;
	bool hasBeenHit;
	double fireWallTimer;
	[Export] int lowEXP = 45;
	[Export] int highEXP = 70;
	[Export] int lowMoney = 50;
	[Export] int highMoney = 100;
	double decideToUse = 0;
	double abilityCooldown = 0;
	double abilityTime = 2;
	double attackTimer = 1;
	Random shouldUse = new Random();
	Random shouldUseFireWall = new Random();
	int canUse;
	string weaponFile = "playerData/WeaponId.txt";

	public override void _Ready()
	{
		animatedSprite = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		progressBar = GetNode<ProgressBar>("ProgressBar");
		animatedSprite.Play();
		animatedSprite.Animation = "Idle";
		progressBar.MaxValue = health;
		shouldChoose = true;
		baseSpeed = Speed;
		baseDamage = damage;
		hasBeenHit = false;
		
		if (playerScript != null)
		{
			// The loop runs once per player level and adds the full bonus on each pass when the
			// level is at least 5, so a level-6 player gives +600 attack and +1500 health, while
			// below level 5 nothing changes.
			for (int i = 0; i < playerScript.level; i++)
			{
				if (playerScript.level >= 5)
				{
					attack += 100;
					health += 250;
					increasedDefense += 25;
					lowEXP += 25;
					highEXP += 25;
					lowMoney += 100;
					highMoney += 100;
				}
			}
		}
		else if (spearPlayer != null)
		{
			for (int i = 0; i < spearPlayer.level; i++)
			{
				if (spearPlayer.level >= 5)
				{
					attack += 100;
					health += 250;
					increasedDefense += 25;
					lowEXP += 25;
					highEXP += 25;
					lowMoney += 100;
					highMoney += 100;
				}
			}
		}

		// A file holding exactly 1165 adds 1000 health and 450 defense, and text that is not an
		// integer makes Int32.Parse throw.
		if (System.IO.File.Exists(weaponFile))
		{
			string weaponData = System.IO.File.ReadAllText(weaponFile);
			int weaponBought = Int32.Parse(weaponData);

			if (weaponBought == 1165)
			{
				health += 1000;
				increasedDefense += 450;
			}
		}
	}

	public override void _Process(double delta)
	{
		attackTimer -= delta;

		// Contact damage lands at most once per second, and because attackTimer keeps falling
		// while apart, the first touch hits at once.
		if (CanHitWhileColliding && attackTimer <= 0)
		{
			GD.Print("Should be hitting");
			attackTimer = 1;

			if (playerScript != null)
			{
				playerScript.health -= damage;
				GD.Print("Should take damage, Current Health: " + playerScript.health.ToString());
			}

			if (spearPlayer != null)
			{
				if (spearPlayer.canBeHit)
				{
					spearPlayer.health -= damage;
					GD.Print("Should Take Damage, Current health at: " + spearPlayer.health.ToString());
				}
			}
		}

		if (CanHitWhileColliding)
		{
			GD.Print("Should be while colliding");

			if (playerScript != null)
			{
				// hasBeenHit limits each player swing to one hit and clears only when isAttacking
				// goes false.
				if (playerScript.isAttacking && hasBeenHit == false)
				{
					health -= playerScript.damage - increasedDefense;
					hasBeenHit = true;
				}

				if (playerScript.isAttacking == false)
				{
					hasBeenHit = false;
					animatedSprite.Animation = "Attack";
				}
			}
			else if (spearPlayer != null)
			{
				if (spearPlayer.isAttacking && hasBeenHit == false)
				{
					health -= spearPlayer.damage - increasedDefense;
					hasBeenHit = true;
					GD.Print("Should lose HP");
				}

				if (spearPlayer.isAttacking == false)
				{
					hasBeenHit = false;
				}
			}
		}

		if (playerScript != null)
		{
			damage = playerScript.damage;
		}
		else if (spearPlayer != null)
		{
			damage = spearPlayer.damage;
		}

		decideToUse += delta;
		abilityCooldown += delta;

		// Every 10 seconds a new value from 1 to 7 is rolled and kept in canUse until the next
		// roll.
		if (decideToUse >= 10)
		{
			canUse = shouldUse.Next(1,8);
			decideToUse = 0;
		}

		// A roll of 1, 3 or 5 triggers the ability once 20 seconds of cooldown have built up.
		if (abilityCooldown >= 20 && (canUse == 1 || canUse == 3 || canUse == 5))
		{
			isUsingAbility = true;
			shouldChoose = false;
		}

		// While active, the slime moves at boostedSpeed and its damage becomes increasedDefense.
		if (isUsingAbility)
		{
			abilityTime -= delta;
			Speed = boostedSpeed;
			damage = increasedDefense;
			isUsingAbility = true;
		}

		// After 2 seconds the stats reset and the 20-second cooldown starts over.
		if (abilityTime <= 0)
		{
			abilityTime = 2;
			abilityCooldown = 0;
			Speed = baseSpeed;
			damage = baseDamage;
			shouldChoose = true;
			isUsingAbility = false;
		}

		if (target != null)
		{
			
			Vector2 direction = (target.GlobalPosition - GlobalPosition).Normalized();
			fireWallTimer += delta;
			velocity = direction * Speed;
			
			isMoving = true;

			// After 3 seconds of chasing, each frame rolls 1 to 19, and a 1 or 5 spawns a fire
			// wall child and zeroes attackTimer so the next contact hit is immediate;
			// canUseFireWall then stays false unless set elsewhere.
			if (fireWallTimer >= 3 && canUseFireWall)
			{
			    int choose;
				choose = shouldUseFireWall.Next(1,20);
				
				if (choose == 5 || choose == 1)
				{
					GD.Print("Firewall out");
					FireWallScript newFireWall = fireWall.Instantiate<FireWallScript>();
					AddChild(newFireWall);
					attackTimer = 0;
					canUseFireWall = false;
				}
			}
		}
		else
		{
			velocity = Vector2.Zero;
			isMoving = false;
		}

		if (health <= 0)
		{
			if (playerScript != null)
			{
				// Next excludes its upper bound, so the base rewards are 45 to 69 experience and
				// 50 to 99 money.
				playerScript.Experience += shouldUse.Next(lowEXP, highEXP);
				playerScript.Money += shouldUse.Next(lowMoney, highMoney);
				QueueFree();
			}
			else if (spearPlayer != null)
			{
				spearPlayer.Experience += shouldUse.Next(lowEXP,highEXP);
				spearPlayer.Money += shouldUse.Next(lowMoney,highMoney);
				QueueFree();
			}

			GD.Print("Enemy died");
		}

		if (isMoving)
		{
			animatedSprite.Animation = "Moving";
		}
		else
		{
			animatedSprite.Animation = "Idle";
		}

		// Outside the ability, damage ends each frame at baseDamage, the value the next frame's
		// contact hit uses.
		if (isUsingAbility == false)
		{
			Speed = baseSpeed;
			damage = baseDamage;
		}

		Velocity = velocity;
		MoveAndSlide();
		progressBar.Value = health;
	}

	private void OnPlayerEntered(Node body)
	{
		if (body is PlayerScript playerBody)
		{
			playerScript = playerBody;
			target = playerBody;
		}

		if (body is PlayerScriptSpear spearBody)
		{
			spearPlayer = spearBody;
			target = spearBody;
		}
	}

	/// <summary>
	/// Only the chase target is cleared, and the stored player references stay for contact damage
	/// and rewards.
	/// </summary>
	private void OnPlayerExited(Node body)
	{
		if (body is PlayerScript)
		{
			target = null;
		}

		if (body is PlayerScriptSpear)
		{
			target = null;
		}
	}

	/// <summary>
	/// A Player Attack hit costs the full player damage with no defense reduction and clears
	/// isAttacking, so _Process does not count the same swing again.
	/// </summary>
	public void OnHitTaken(Node body)
	{
		if (playerScript != null)
		{
			if (body.IsInGroup("Player Attack"))
			{
				GD.Print("You hit the guy");
				health -= playerScript.damage;
				playerScript.isAttacking = false;
			}
		}
		else if (spearPlayer != null)
		{
			if (body.IsInGroup("Player Attack"))
			{
				GD.Print("You hit the guy");
				health -= spearPlayer.damage;
				spearPlayer.isAttacking = false;
			}
		}

		if (body.IsInGroup("PowerSword"))
		{
			GD.Print("Ability Landed");
			health -= 10;
		}

		if (body.IsInGroup("Player") || body.IsInGroup("Blocking") || body.IsInGroup("Player Attack"))
		{
			GD.Print("Colliding");
			CanHitWhileColliding = true;
		}
	}

	/// <summary>
	/// Only Player or Blocking bodies leaving clear CanHitWhileColliding, not Player Attack bodies.
	/// </summary>
	public void OnExitHit(Node body)
	{
		if (body.IsInGroup("Player") || body.IsInGroup("Blocking"))
		{
			GD.Print("No longer colliding");
			CanHitWhileColliding = false;
		}
	}
}

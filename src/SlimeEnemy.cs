using Godot;
using System;

public partial class SlimeEnemy : CharacterBody2D
{
	 private Vector2 velocity = new();
	[Export] int Speed = 200;
	private Node2D target;
	private AnimatedSprite2D animatedSprite;
	
	//Creates many variables that will be tweaked through this code.
	[Export] public int health = 400;
	[Export] int damage = 20;
	[Export] public int attack = 100;
	[Export] bool isBoss;
	[Export] public PackedScene healthPot;
	[Export] int boostedSpeed;
	[Export] int increasedDefense;
	[Export] int lowEXP = 45, highEXP = 70;
	[Export] int lowMoney = 50, highMoney = 100;
	int baseSpeed;
	int baseDamage;
	bool isMoving;
	[Export] PlayerScript playerScript;
	[Export] PlayerScriptSpear spearPlayer;
	ProgressBar progressBar;
	double decideToUse = 0, abilityCooldown = 0, abilityTime = 2, attackTimer = 2.0;
	bool isUsingAbility, shouldChoose;
	bool CanHitWhileColliding, hasBeenHit;
	Random shouldUse = new Random();
	int canUse;
	string weaponFile = "playerData/WeaponId.txt";
    public override void _Ready()
    {
		//Finds the assigned values.
        animatedSprite = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		progressBar = GetNode<ProgressBar>("ProgressBar");

		animatedSprite.Play();

		//When Idle, it plays the Idle animation indefinitely.
		animatedSprite.Animation = "Idle";
		//Makes the health bar's value max at the enemies max health.
		progressBar.MaxValue = health;

		//Makes it so the enemy can decide what ability they will be using next.
		shouldChoose = true;
		//Stores the base set speed and base set damage to be reassigned later.
		baseSpeed = Speed;
		baseDamage = damage;
		hasBeenHit = false;

		//Based on the level of the player, adjusts the enemies health and damage.
		if (playerScript != null)
		{
			if (isBoss == false)
			{
				// The loop runs once per player level but only adds anything from level 5 up. At
				// level 5 that is 5 × 150 = 750 extra health and 5 × 25 = 125 extra defense. Below
				// level 5 nothing is added.
				for (int i = 0; i < playerScript.level; ++i)
				{
					if (playerScript.level >= 5)
					{
						attack += 100; health += 150; increasedDefense += 25;
						lowEXP += 25; highEXP += 25; lowMoney += 100; highMoney += 100;
					}
				}
			}
		} else if (spearPlayer != null)
		{
			if (isBoss == false)
			{
				for (int i = 0; i < spearPlayer.level; ++i)
				{
					if (spearPlayer.level >= 5)
					{
						attack += 100; health += 150; increasedDefense += 25;
						lowEXP += 25; highEXP += 25; lowMoney += 100; highMoney += 100;
					}
				}
			}
		}
		//Increases enemies health and defense if the player puchased the weapon in the shop.
		if (System.IO.File.Exists(weaponFile))
		{
			if (isBoss == false)
			{
				string weaponData = System.IO.File.ReadAllText(weaponFile);
				// int.Parse throws if the file holds anything that is not a whole number, so this
				// file must contain only digits.
				int weaponBought = int.Parse(weaponData);

				// Only this one stored ID triggers the extra health and defense. Any other value
				// leaves the enemy unchanged.
				if (weaponBought == 1165)
				{
					health += 900; increasedDefense += 250;
				}
			}
		}
    }

    public override void _Process(double delta)
    {
		//Subtracts the tiem from the attackTimer
        attackTimer -= delta;
        //If the enemy can hit the player while he is colliding with it and if the attackTimer is <= 0, it attacks the player.
        if (CanHitWhileColliding == true && attackTimer <= 0)
        {
			GD.Print("Should be hitting");
            // The contact timer restarts at two seconds, so while touching, the player is hit at
            // most once every two seconds.
            attackTimer = 2;
			if (playerScript != null)
			{
				if (playerScript.canbeHit == true)
				{
					playerScript.health -= damage;
					GD.Print("Should take damage, Current Health: " + playerScript.health);
				}
			}
			if (spearPlayer != null)
			{
				if (spearPlayer.canBeHit == true)
				{
					spearPlayer.health -= damage;
					GD.Print("Should Take Damage, Current health at: " + spearPlayer.health);
				}
			}
        }

		if (CanHitWhileColliding == true)
		{
			GD.Print("Should be while colliding");
			if (playerScript != null)
			{
				//If the player attacks while colliding with it, it takes damage.
				if (playerScript.isAttacking == true && hasBeenHit == false)
				{
					health -= playerScript.damage - increasedDefense;
					hasBeenHit = true;
				}

				//Animates when it attacks.
				if (playerScript.isAttacking == false)
				{
					// Clearing hasBeenHit once the attack ends lets the next separate attack deal
					// damage again. One held attack only counts once.
					hasBeenHit = false;
					animatedSprite.Animation = "Attack";
				}
			} else if (spearPlayer != null)
			{
				if (spearPlayer.isAttacking == true && hasBeenHit == false)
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
			// Damage is copied from the player every frame. The ability or base reset below then
			// overrides it, so a contact hit uses whatever value was left at the end of the
			// previous frame.
			damage = playerScript.damage;
		} else if (spearPlayer != null)
		{
			damage = spearPlayer.damage;
		}
		//When the decideToUse is >= 10, it randomly choose between 1 and 7 and stores that as a variable.
		decideToUse += delta;
		abilityCooldown += delta;
		if (decideToUse >= 10)
		{
			// The upper bound of Next is exclusive, so canUse ranges from 1 to 7 and is redrawn
			// every ten seconds.
			canUse = shouldUse.Next(1, 8);
			decideToUse = 0;
		}

		//If the ability cooldown is >= 20, and the decision made could be ability 1, 3 or 5, it is then used.
		if (abilityCooldown >= 20 && (canUse == 1 || canUse == 3 || canUse == 5))
		{
			isUsingAbility = true;
			shouldChoose = false;
		} 

		//Decreases the timer on the buff or debuff and the boost / debuff is used.
		if (isUsingAbility)
		{
			abilityTime -= delta;
			Speed = boostedSpeed;
			// While the boost lasts, damage takes the value of increasedDefense, which the level
			// and weapon scaling above raise.
			damage = increasedDefense;
			isUsingAbility = true;
		}

		//Once the buff or debuff ends, it reset its timer, the cooldown, speed, damage, and allows us the enemy to pick another ability.
		if (abilityTime <= 0)
		{
			// The boost lasts two seconds, after which the cooldown starts counting from zero
			// again.
			abilityTime = 2;
			abilityCooldown = 0;
			Speed = baseSpeed;
			damage = baseDamage;
			shouldChoose = true;
			isUsingAbility = false;
		}

		//If the target that is supposed to be attacked is not null, it moves toward the target. If not, just idle.
		if (target != null)
		{
			Vector2 direction = (target.GlobalPosition - GlobalPosition).Normalized();
			velocity = direction * Speed;
			isMoving = true;
		}
		else
		{
			velocity = Vector2.Zero;
			isMoving = false;
		}

		//Triggers a bunch of if-statements predicated on whether if the target is the player or if the player has reached a certain level to activate or not.
		if (health <= 0)
		{
			if (playerScript != null && isBoss == false)
			{
				// Next excludes its upper bound, so the reward ranges from lowEXP to highEXP minus
				// one, for example 45 to 69 with the defaults.
				playerScript.Experience += shouldUse.Next(lowEXP, highEXP);
				playerScript.Money += shouldUse.Next(lowMoney, highMoney);
				// healthPot must be assigned in the editor, or this death branch fails before the
				// enemy is freed.
				var healthpotInstance = healthPot.Instantiate<Node2D>();
				GetParent().AddChild(healthpotInstance);
				healthpotInstance.Position = this.Position;
				// QueueFree only deletes the node at the end of the frame, so the rest of this
				// frame still runs movement and updates the bar.
				QueueFree();
			} else if (spearPlayer != null && isBoss == false)
			{
				spearPlayer.Experience += shouldUse.Next(lowEXP, highEXP);
				spearPlayer.Money += shouldUse.Next(lowMoney, highMoney);
				QueueFree();
			}
			else if (playerScript != null && isBoss == true)
			{
				playerScript.Experience += 1_000;
				playerScript.Money += 1_000;
				string bossProgress = "playerData/AreaOneProgress.txt";
				// The progress file is written only once, so later boss kills never overwrite it.
				if (System.IO.File.Exists(bossProgress) == false)
				{
					System.IO.File.WriteAllText(bossProgress, 1.ToString());
				}
				QueueFree();
			} else if (spearPlayer != null && isBoss == true)
			{
				spearPlayer.Experience += 1_000;
				spearPlayer.Money += 1_000;
				string bossProgress = "playerData/AreaOneProgress.txt";
				if (System.IO.File.Exists(bossProgress) == false)
				{
					System.IO.File.WriteAllText(bossProgress, 1.ToString());
				}
				QueueFree();
			}
			// If neither player reference is set, health at zero gives no reward and the enemy is
			// not freed.
			GD.Print("Enemy died");
		}	

		//If moving, it plays the moving animation indefinitely.
		if (isMoving == true)
		{
			animatedSprite.Animation = "Moving";
		} else
		{
			animatedSprite.Animation = "Idle";
		}

		//Resets the speed and damage back to the normal speed and damage for the slime.
		if (isUsingAbility == false)
		{
			// Outside an ability, the base values are restored every frame. This undoes the
			// per-frame copy of the player's damage above.
			Speed = baseSpeed;
			damage = baseDamage;
		}

		Velocity = velocity;
		MoveAndSlide();

		//Makes the health bar track the health of the enemy.
		progressBar.Value = health;
    }

	//Determines what script the target should be based on the node that enters its collider.
	private void OnPlayerEntered(Node body)
	{
		if (body is PlayerScript player)
		{
			playerScript = player;
			target = player;
		}
		if (body is PlayerScriptSpear spear)
		{
			spearPlayer = spear;
			target = spear;
		}
	}

	//Same thing as above but turns the target to null again if the players leaves.
	private void OnPlayerExited(Node body)
	{
		if (body is PlayerScript)
		{
			// Only the chase target is cleared. The player reference stays, so contact damage and
			// death rewards still use it after the player leaves.
			target = null;
		}
		if (body is PlayerScriptSpear)
		{
			target = null;
		}
	}

	//Determines if the enemy can hit while the player is colliding.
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
		} else if (spearPlayer != null)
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
			// Player attack bodies also count as contact, so a landing attack enables the contact
			// damage timer as well.
			CanHitWhileColliding = true;
		}
	}

	//When on node leaves, it turns the variable false again.
	public void OnExitHit(Node body)
	{
		if (body.IsInGroup("Player") || body.IsInGroup("Blocking") || body.IsInGroup("Player Attack"))
		{
			GD.Print("No longer colliding");
			CanHitWhileColliding = false;
		}
	}
}

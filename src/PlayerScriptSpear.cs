/*
 * Controls a 2D player character: reads input actions into movement flags, moves with
 * MoveAndSlide, and runs blocking, dashing, attack animations, a file-chosen ability, potions and
 * enemy damage. _Ready loads level, money, experience, potions, a weapon id and the ability from
 * text files under playerData, then derives damage, health and experience needed, filling the base
 * values that _Process later restores. _Process sets the isMoving* flags and calls PlayerMovement,
 * which turns them into velocity and the facing flags that the other methods read to pick
 * animations. Block, dash and ability timers are doubles advanced by delta in _Process.
 */
using System.IO;
using System.Linq;
using Godot;

public partial class PlayerScriptSpear : CharacterBody2D
{
	[Export]
	public float moveSpeed = 150.0f;
	/// <summary>
	/// Set in _Ready to moveSpeed + 300 (150 becomes 450) and applied only while Wrath of Spear
	/// runs.
	/// </summary>
	float boostedSpeed;
	/// <summary>
	/// Copy of moveSpeed taken in _Ready; _Process restores moveSpeed to it on every frame no
	/// ability is active.
	/// </summary>
	float baseSpeed;
	[Export]
	PackedScene powerSwordStrike;
	
	/// <summary>
	/// 1-based line number of the ability file to read; _Ready subtracts 1 for ElementAtOrDefault.
	/// </summary>
	int linetoRead = 1;
	
	//Stat boost handler
	[Export]
	public float health = 400.0f;
	/// <summary>
	/// Ceiling for health: _Ready adds 300 per saved level and copies it into health, potions clamp
	/// to it, and each level-up adds 100.
	/// </summary>
	public float baseHealth = 400.0f;
	[Export]
	public int damage = 100;
	/// <summary>
	/// Damage outside abilities; _Ready copies the derived damage into it and each level-up adds
	/// 50.
	/// </summary>
	public int baseDamage = 100;
	public int boostedDamage;
	public int strongThrustDamage = 300;
	
	/// <summary>
	/// Relative path, so File calls resolve it against the process working directory, like the save
	/// paths below.
	/// </summary>
	string filepath = "playerData/Chosenability.txt";
	
	
	//Teh save handler
	public string levelFile = "playerData/Level.txt";
	public string expFile = "playerData/Experience.txt";
	public string moneyFile = "playerData/Money.txt";
	public string weaponFile = "playerData/WeaponId.txt";
	public string potionFile = "playerData/potCount.txt";

	public int Money = 100;
	public int Experience = 0;
	/// <summary>
	/// Grows by 100 per level, both in the _Ready loop and on each level-up in PlayerMovement.
	/// </summary>
	int experienceNeededtolevelup = 100;
	public int level = 1;
	
	//Boosted damage if Plyr is .chosen
	string ability;
	public int abilityOneDamage;
	
	//Moving and dashing
	public bool isDashing = false;
	/// <summary>
	/// Seconds since the current dash began; _Process ends the dash at 0.5.
	/// </summary>
	public double dashTimer = 0.0;
	public bool canDash = false;
	/// <summary>
	/// Seconds since dashing was disabled; above 2.0 dashing is re-enabled.
	/// </summary>
	public double canDashTimer = 0.0;	
	[Export]public double abilityOneCooldown;
	[Export]double abilityOneDuration;
	double abilityOneBaseDuration;
	public double abilityOneBaseCooldown;
	
	//BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS BOOLS
	bool canUseAbilityOne;
	bool usingAbilityOne;
	bool canHeal;
	bool hasHealed;
	bool canMove;
	/// <summary>
	/// Seconds left in a block; counts down only while isblocking and is reset to 2.0 when it runs
	/// out.
	/// </summary>
	double blockingTimer = 2.0;
	public bool canBeHit;
	
	private double strongThrustTimer;
	
	public int numberOfPots;
	
	//Movement booleans
	public bool isMovingUp;
	public bool isMovingDown;
	public bool isMovingRight;
	public bool isMovingLeft;
	
	//Player directions
	public bool isUp;
	public bool isDown;
	public bool isLeft;
	public bool isRight;
	
	public bool isIdle;
	
	public bool isAttacking;
	public bool StrongThrust;
	public bool wrathOfSpear;
	
	public bool locationDetermined;
	
	public bool isblocking;
	
	
	public float gravity = (float)ProjectSettings.GetSetting("physics/2d/default_gravity");


	public override void _Ready()
	{
		AnimatedSprite2D AnimatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		AnimatedSprite2D.Play();
		AnimatedSprite2D.Animation = "Idle right";
		// Missing level, money and experience files are created from the field defaults, so the
		// unconditional reads below find them; a non-numeric file still makes int.Parse throw.
		if(!File.Exists(levelFile))
		{	
			 File.WriteAllText(levelFile, level.ToString());
		}
		if(!File.Exists(moneyFile))
		{
			 File.WriteAllText(moneyFile, Money.ToString());
		}
		if(!File.Exists(expFile))
		{
			 File.WriteAllText(expFile, Experience.ToString());
		}
		if(File.Exists(potionFile))
		{
			// Without a potion file numberOfPots keeps its default of 0.
			numberOfPots = int.Parse(File.ReadAllText(potionFile));
		}
		if(File.Exists(weaponFile))
		{
			string weaponType = File.ReadAllText(weaponFile);
			// Only an exact match of the whole file text adds the bonus; a trailing newline or
			// space fails the comparison.
			if(weaponType == "1165")
			{
				damage += 500;
			}
		}
		
		string levelType = File.ReadAllText(levelFile);
		
		
		GD.Print(levelType);
		GD.Print(level);
		
		level = int.Parse(levelType);
		
		Money = int.Parse(File.ReadAllText(moneyFile));
		
		// Each saved level adds 200 to damage, 300 to baseHealth and 100 to the experience
		// needed to level up. For example, at level 3 baseHealth goes from 400 to 1300 and
		// experienceNeededtolevelup from 100 to 400.
		for(var i = 0; i < level; i++)
		{
			damage += 200;
			baseHealth += 300;
			experienceNeededtolevelup += 100;
		}
		
		Experience = int.Parse(File.ReadAllText(expFile));
		
		//cheking for abilities
		if(File.Exists(filepath))
		{
			
			// Takes the first line; an empty file gives null, which falls to the else branch
			// below.
			ability = File.ReadLines(filepath).ElementAtOrDefault(linetoRead-1);
			
		}
		else
		{
			GD.Print("Not yet avaliable");
		}
		if(ability == "Strong Thrust")
		{
			StrongThrust = true;
			wrathOfSpear = false;
			abilityOneCooldown = 10.0;
			abilityOneDuration = 1.0;
			abilityOneBaseDuration = abilityOneDuration;
			abilityOneBaseCooldown = abilityOneCooldown;
			strongThrustTimer = 0.1;
			abilityOneDamage = strongThrustDamage;
			canUseAbilityOne = true;
		}
		
		 
		else if(ability == "Wrath of Spear")
		{
			wrathOfSpear = true;
			StrongThrust = false;
			abilityOneCooldown = 60.0;
			abilityOneDuration = 60.0;
			abilityOneBaseDuration = abilityOneDuration;
			abilityOneBaseCooldown = abilityOneCooldown;
			canUseAbilityOne = true;
			GD.Print("Silly goober Time");
		}
		else
		{
			canUseAbilityOne = false;
			GD.Print(ability);
			GD.Print("Read file failure");
		}
		
		
		// Taken after the level loop, so speed values are fixed here while damage and health
		// already include level bonuses.
		baseSpeed = moveSpeed;
		health = baseHealth;
		
		boostedSpeed = moveSpeed +300;
		
		
		
		// These copies include the weapon and level bonuses. Example: level 2 with no weapon bonus
		// gives damage 100 + 400 = 500, baseDamage 500 and boostedDamage 700.
		baseDamage = damage;
		boostedDamage = damage + 200;
		
		GD.Print(ability);
		GD.Print("Pointless text");
		GD.Print("Base Damage: " + damage +" Boosted Damage: " + boostedDamage );
		GD.Print("Base Speed: " + moveSpeed + " Boosted Damage: " + boostedSpeed );
		
		// Set after the ability branches, so the flag is true whatever ability was read.
		canUseAbilityOne = true;
		canMove = true;
		canDash = true;
		

	}


	public override void _Process(double delta)
	{
		// Only the first matching branch runs. Two held keys on different axes skip the single-key
		// branches and take a diagonal one.
		if (Input.IsActionPressed("move_right") == true && Input.IsActionPressed("move_up") == false && Input.IsActionPressed("move_down") == false && canMove == true)
			{
				
				isMovingRight = true;
				isMovingLeft = false;
				isMovingUp = false;
				isMovingDown = false;
				PlayerMovement();
			}
			else if (Input.IsActionPressed("move_left") == true && Input.IsActionPressed("move_up") == false && Input.IsActionPressed("move_down") == false && canMove == true)
			{
				
				isMovingLeft = true;
				isMovingRight = false;
				isMovingUp = false;
				isMovingDown= false;
				PlayerMovement();
			}
			else if (Input.IsActionPressed("move_up") == true && Input.IsActionPressed("move_right") == false && Input.IsActionPressed("move_left") == false && canMove == true)
			{
				isMovingUp = true;
				isMovingDown = false;
				isMovingLeft = false;
				isMovingRight = false;
				PlayerMovement();
			}
			else if (Input.IsActionPressed("move_down")== true && Input.IsActionPressed("move_right") == false && Input.IsActionPressed("move_left") == false && canMove == true)
			{
				
				isMovingDown = true;
				isMovingUp = false;
				isMovingLeft = false;
				isMovingRight = false;
				PlayerMovement();
			}
			else if(Input.IsActionJustReleased("move_right"))
			{
				IdleHandler();
			}
			else if(Input.IsActionJustReleased("move_left"))
			{
				IdleHandler();
			}
			else if(Input.IsActionJustReleased("move_up"))
			{
				IdleHandler();
			}
			else if(Input.IsActionJustReleased("move_down"))
			{
				IdleHandler();
			}
			else if(Input.IsActionPressed("move_right") == true && Input.IsActionPressed("move_up") == true && canMove == true)
			{
				isMovingUp = true;
				isMovingRight = true;
				isMovingDown = false;
				isMovingLeft = false;
				PlayerMovement();
				GD.Print("Should move both");
			}
			else if(Input.IsActionPressed("move_left") == true && Input.IsActionPressed("move_up") == true && canMove == true)
			{
				isMovingLeft = true;
				isMovingUp = true;
				isMovingRight = false;
				isMovingDown = false;
				PlayerMovement();
				GD.Print("Should move both");
			}
			else if(Input.IsActionPressed("move_right") && Input.IsActionPressed("move_down") == true && canMove == true)
			{
				isMovingRight = true;
				isMovingDown = true;
				isMovingLeft = false;
				isMovingUp = false;
				PlayerMovement();
				GD.Print("Should move both");
			}
			else if(Input.IsActionPressed("move_left") == true && Input.IsActionPressed("move_down") == true && canMove == true)
			{
				isMovingLeft = true;
				isMovingDown = true;
				isMovingRight = false;
				isMovingUp = false;
				PlayerMovement();
				GD.Print("Should move both");
			}
			
			
			if(Input.IsActionJustPressed("Block"))
			{
				
				BlockAttacks();
				
			}
			if(isblocking == true)
			{
				blockingTimer -= delta;
			}
			
			// When the 2 seconds run out this ends the block, restores movement, leaves the
			// Blocking group and resets the timer for the next block.
			if(blockingTimer <= 0.0)
			{
				isblocking = false;
				IdleHandler();
				blockingTimer = 2.0;
				canMove = true;
				RemoveFromGroup("Blocking");
				
				canBeHit = true;
			}
			
			
			
			if(Input.IsActionJustPressed("Dash"))
			{
				
				if(canDash == true)
				{
					
					Dash();
				}
			}
			// For the whole dash the body uses collision layer and mask 2 instead of 1, and
			// canDash is cleared so the cooldown starts counting in the same frame.
			if(isDashing == true)
			{
				
				
				dashTimer += delta;
				SetCollisionLayerValue(2, true);
				SetCollisionLayerValue(1, false);
				
				SetCollisionMaskValue(2, true);
				SetCollisionMaskValue(1, false);
				canDash = false;
			}
			if(dashTimer >= 0.5)
			{
				isDashing = false;
				dashTimer = 0.0;
				// After layer 2 is cleared and layer 1 set, the bitmask ends with only layer 1.
				CollisionLayer = 2;
				SetCollisionLayerValue(2, false);
				SetCollisionLayerValue(1, true);
				SetCollisionMaskValue(2, false);
				SetCollisionMaskValue(1, true);
				canDash = false;
			}
			
			// Counted from the frame the dash starts, so a new dash is possible a little over 2
			// seconds after the previous one began, not after it ended.
			if(canDash == false)
			{
				canDashTimer += delta;
			}
			if(canDashTimer > 2.0)
			{
				canDash = true;
				canDashTimer = 0.0;
			}
			
			if(Input.IsActionJustPressed("attack"))
			{
				
				HandleAttack();
				
			}
			if(Input.IsActionJustPressed("Ability one") == true && canUseAbilityOne == true)
			{
				usingAbilityOne = true;
				GD.Print("Ability Activating");
			}
			// _Ready sets at most one of these two flags, so at most one ability method runs per
			// frame.
			if(usingAbilityOne == true)
			{
				if(StrongThrust == true)
				{
					UseStrongThrust(delta);
				}
				else if(wrathOfSpear == true)
				{
					UseWrathOfSpear(delta);
				}
			}
			
			// The cooldown only counts down while the ability is inactive. UseStrongThrust and
			// UseWrathOfSpear reset it to the base value every frame, so the cooldown effectively starts
			// when the ability ends.
			if(usingAbilityOne == false)
			{
				abilityOneCooldown -= delta;
				moveSpeed = baseSpeed;
				damage = baseDamage;
				hasHealed = false;
			}
			if(abilityOneCooldown <= 0)
			{
				canUseAbilityOne = true;
			}
			// Worked timing for Strong Thrust: used at t=0, its 1.0 duration runs out near t=1,
			// the ability is locked, and the 10.0 cooldown then counts down to unlock it near
			// t=11.
			if(abilityOneDuration <= 0)
			{
				
				usingAbilityOne = false;
				canUseAbilityOne = false;
				abilityOneDuration = abilityOneBaseDuration;
				usingAbilityOne = false;
			}
			// canHeal is armed at most once per activation. hasHealed stays true until the ability
			// ends, because the not-using branch above clears it.
			if(health < 400.0 && usingAbilityOne == true && hasHealed == false)
			{
				// UseWrathOfSpear already ran earlier this frame, so the heal this arms happens on
				// the next frame.
				canHeal = true;
			}
			
			
			// Progress is written before QueueFree; the node is only removed at the end of the
			// frame, so the rest of this method still runs.
			if(health <= 0)
			{
				File.WriteAllText(levelFile, level.ToString());
			 	File.WriteAllText(expFile, Experience.ToString());
			 	File.WriteAllText(moneyFile, Money.ToString());
				GD.Print("You died");
				QueueFree();
				}
			
			
			// Each potion adds 150, capped at baseHealth: with baseHealth 1000 and health 900 the
			// result is 1000, not 1050.
			if(Input.IsActionJustPressed("usePotion") && numberOfPots > 0)
			{
				numberOfPots -= 1;
				health += 150.0f;
				if(health >= baseHealth)
				{
					health = baseHealth;
				}
				
				
				
			}
		
		
	}
	

		

	/// <summary>
	/// Turns the isMoving* flags into velocity, animation and facing flags, checks for a level-up,
	/// then moves. MoveAndSlide is called only here and in Dash, so frames where _Process calls
	/// neither leave the body still.
	/// </summary>
	private void PlayerMovement()
		{
			
		Vector2 velocity = Velocity;
		AnimatedSprite2D AnimatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		
		// Velocity is rebuilt from zero each call, so nothing carries over from a previous frame
		// or from a dash.
		velocity.X = 0.0f;
		velocity.Y = 0.0f;
		
		// Single-direction branches need the other axis flags false, so two-axis input falls
		// through to the attack or diagonal branches.
		if(isMovingRight == true && isMovingUp == false && isMovingDown == false && isAttacking == false)
		{
			velocity.X = moveSpeed;
			AnimatedSprite2D.Animation = "Walk right";
			isRight = true;
			isUp = false;
			isLeft = false;
			isDown = false;
			isIdle = false;
		
		}
		else if(isMovingLeft == true && isMovingUp == false && isMovingDown == false && isAttacking == false)
		{
			velocity.X = - moveSpeed;
			AnimatedSprite2D.Animation = "Walk left";
			isLeft = true;
			isRight = false;
			isUp = false;
			isDown = false;
			isIdle = false;
		}
		else if(isMovingUp == true && isMovingRight == false && isMovingLeft == false && isAttacking == false)
		{
			velocity.Y = - moveSpeed;
			AnimatedSprite2D.Animation = "Walk up";
			isUp = true;
			isDown = false;
			isLeft = false;
			isRight = false;
			isIdle = false;
		
		}
		else if(isMovingDown == true && isMovingRight == false && isMovingLeft == false && isAttacking == false)
		{
			velocity.Y = moveSpeed;
			AnimatedSprite2D.Animation = "Walk down";
			isDown = true;
			isLeft = false;
			isRight = false;
			isUp = false;
			isIdle = false;
		}
		else if(isMovingDown == true && isAttacking == true)
		{
			velocity.Y= moveSpeed;
			AnimatedSprite2D.Animation = "Attack down";
			isDown = true;
			isLeft = false;
			isRight = false;
			isUp = false;
			isIdle = false;
		}
		else if(isMovingUp == true && isAttacking == true)
		{
			velocity.Y = - moveSpeed;
			AnimatedSprite2D.Animation = "Attack up";
			isUp = true;
			isDown = false;
			isLeft = false;
			isRight = false;
			isIdle = false;
		
		}
		else if(isMovingRight == true && isAttacking == true)
		{
			velocity.X = moveSpeed;
			AnimatedSprite2D.Animation = "Attack right";
			isRight = true;
			isUp = false;
			isLeft = false;
			isDown = false;
			isIdle = false;
		
		}
		else if(isMovingLeft == true && isAttacking == true)
		{
			velocity.X = - moveSpeed;
			AnimatedSprite2D.Animation = "Attack left";
			isLeft = true;
			isRight = false;
			isUp = false;
			isDown = false;
			isIdle = false;
		}
		
		
		else if(isMovingRight == true && isMovingUp == true)
		{
			velocity.X = moveSpeed;
			velocity.Y = -moveSpeed;
			isRight = true;
			isUp = true;
			isDown = false;
			isLeft = false;
			
			AnimatedSprite2D.Animation = "Walk up";
		}
		else if(isMovingLeft == true && isMovingUp == true)
		{
			velocity.X = -moveSpeed;
			velocity.Y = -moveSpeed;
			isLeft = true;
			isUp = true;
			isRight = false;
			isDown = false;
			
			
			AnimatedSprite2D.Animation = "Walk up";
		}
		else if(isMovingRight == true && isMovingDown == true)
		{
			velocity.X = moveSpeed;
			velocity.Y = moveSpeed;
			isRight = true;
			isDown = true;
			isLeft = false;
			isUp = false;
			
			
			AnimatedSprite2D.Animation = "Walk down";
		}
		else if(isMovingLeft == true && isMovingDown == true)
		{
			velocity.X = -moveSpeed;
			velocity.Y = moveSpeed;
			isLeft = true;
			isDown = true;
			isRight = false;
			isUp = false;
			
			
			AnimatedSprite2D.Animation = "Walk down";
			
		}
		

		
		
		 // At most one level is gained per call. Example: level 2 needs 300; with 350 experience
		 // the player reaches level 3 with 50 left, needs 400 next, and gains 50 base damage, 100
		 // base health, a full heal and 100 money.
		 if(Experience >= experienceNeededtolevelup)
		{
			level += 1;
			Experience -= experienceNeededtolevelup;
			experienceNeededtolevelup += 100;
			baseDamage += 50;
			baseHealth += 100.0f;
			health = baseHealth;
			Money += 100;
		} 
		
		
		
		
		Velocity = velocity;
		MoveAndSlide();
		
		
		
	}
	
	
	/// <summary>
	/// Picks the idle animation from the first set facing flag in the order up, down, right, left,
	/// so an up-right facing shows idle up; with no flag set the animation is left unchanged.
	/// </summary>
	public void IdleHandler()
	{
		
		AnimatedSprite2D AnimatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		
		if(isUp == true)
		{
			AnimatedSprite2D.Animation = "Idle up";
			isIdle = true;
		}
		else if(isDown == true)
		{
			AnimatedSprite2D.Animation = "Idle down";
			isIdle = true;
		}
		else if(isRight == true)
		{
			AnimatedSprite2D.Animation = "Idle right";
			isIdle = true;
		}
		else if (isLeft == true)
		{
			AnimatedSprite2D.Animation = "Idle left";
			isIdle = true;
		}
		
	}
	/// <summary>
	/// Only switches to the attack animation of the first set facing flag in the order down, left,
	/// right, up; it changes neither isAttacking nor health.
	/// </summary>
	public void HandleAttack()
	{
		
		AnimatedSprite2D AnimatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		if(isDown == true)
		{
			AnimatedSprite2D.Animation = "Attack down";
		}
		else if(isLeft == true)
		{
			AnimatedSprite2D.Animation = "Attack left";
		}
		else if(isRight == true)
		{
			AnimatedSprite2D.Animation = "Attack right";
		}
		else if(isUp == true)
		{
			AnimatedSprite2D.Animation = "Attack up";
		}
	}
	 /// <summary>
	 /// Subtracts the entering enemy's attack from health once per entry. Slimes hurt only while
	 /// not attacking or blocking; goblins also need the player not to be dashing. Any slime or
	 /// goblin body sets canBeHit true, whether or not damage was taken.
	 /// </summary>
	 public void OnEnemyEntersCollision(Node2D body)
	{
		if(body.IsInGroup("Slime"))
			if(isAttacking == false && isblocking == false)
	   {
			if(body is SlimeEnemy)
			{
				// GetNode by the body's own path yields that same node typed as SlimeEnemy, to
				// read its attack value.
				SlimeEnemy script =
				GetNode<SlimeEnemy>(body.GetPath());
				health -= script.attack;
				
				canBeHit = true;
			}
			else if(body is FireSlime)
			{
				FireSlime script =
				GetNode<FireSlime>(body.GetPath());
				health -= script.attack;
				
				canBeHit = true;
			}
		}
		if(body.IsInGroup("Goblin"))
		{
			canBeHit = true;
		}
		if(body.IsInGroup("Goblin") && isAttacking == false && isblocking == false && isDashing == false)
		{
			if(body is Goblin)
			{
				Goblin script =
				GetNode<Goblin>(body.GetPath());
				health -= script.attack;
				
				canBeHit = true;
			}
		}
		if(body.IsInGroup("Slime") )
		{
			canBeHit = true;
		}
		
	}
	/// <summary>
	/// Only slimes clear canBeHit on exit; a goblin leaving does not change it.
	/// </summary>
	public void OnEnemyExitCollision(Node2D body)
	{
		if(body.IsInGroup("Slime"))
		{
			canBeHit = false;
		}
	}
	/// <summary>
	/// Starts a block that lasts until blockingTimer in _Process runs out. Every direction check
	/// runs, so the last match sets the animation (right beats left beats down beats up); if no
	/// direction flag is set, canMove stays true.
	/// </summary>
	public void BlockAttacks()
	{
		AnimatedSprite2D AnimatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		
		AddToGroup("Blocking");
		canBeHit = false;
		isblocking = true;
		
		
		if(isMovingUp == true || isUp == true)
		{
			AnimatedSprite2D.Animation = "Block Up";
			canMove = false;
			isblocking = true;
		}
		if(isMovingDown == true || isDown == true)
		{
			AnimatedSprite2D.Animation = "Block Down";
			canMove = false;
			isblocking = true;
		}
		if(isMovingLeft == true || isLeft == true)
		{
			AnimatedSprite2D.Animation = "Block Left";
			canMove = false;
			isblocking = true;
		}
		if(isMovingRight == true || isRight == true)
		{
			AnimatedSprite2D.Animation = "Block Right";
			canMove = false;
			isblocking = true;
		}
		
		
	}
	
	/// <summary>
	/// Moves once with a burst of moveSpeed + 55000 on each axis whose facing or moving flag is set
	/// (150 gives 55150), so flags on two axes dash diagonally. The dash animation is then replaced
	/// at once by the idle one for the facing, later checks overriding earlier ones; _Process runs
	/// the timers and collision swap.
	/// </summary>
	public void Dash()
	{
		GD.Print("Goober");
		Vector2 velocity = Velocity;
		isDashing = true;
		
		
		
		AnimatedSprite2D AnimatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		velocity.X = 0.0f;
		velocity.Y = 0.0f;
		
		
		if(isUp == true || isMovingUp == true)
		{
			velocity.Y -= moveSpeed +55000;
			AnimatedSprite2D.Animation = "Dash up";
			GD.Print("Dashing up...");
			
		}
		if(isDown == true || isMovingDown == true)
		{
			velocity.Y += moveSpeed +55000;
			AnimatedSprite2D.Animation = "Dash down";
			GD.Print("Dashing down...");
		
		}
		if(isLeft == true || isMovingLeft == true)
		{
			velocity.X -= moveSpeed +55000;
			AnimatedSprite2D.Animation = "Dash left";
			GD.Print("Dashing left...");
			
			
		}
		if(isRight == true || isMovingRight == true)
		{
			velocity.X += moveSpeed +55000;
			AnimatedSprite2D.Animation = "Dash right";
			GD.Print("Dashing right...");
		}
		Velocity = velocity;
		
		MoveAndSlide();
		
		if(isUp == true)
		{
			AnimatedSprite2D.Animation = "Idle up";
			
			
		}
		if(isDown == true)
		{
			AnimatedSprite2D.Animation = "Idle down";
			
			
		}
		if(isLeft == true)
		{
			AnimatedSprite2D.Animation = "Idle left";
			
			
		}
		if(isRight == true)
		{
			AnimatedSprite2D.Animation = "Idle right";
			
			
		}
		
		
	}
	
	/// <summary>
	/// Called every frame while Strong Thrust is active: sets damage to abilityOneDamage (300),
	/// spends duration, holds the cooldown at its base value and puts the RigidBody2D child's
	/// attack object into its attack state. The animation follows the first set facing flag in the
	/// order up, down, left, right.
	/// </summary>
	public void UseStrongThrust(double delta)
	{
		AnimatedSprite2D AnimatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		damage = abilityOneDamage;
		abilityOneDuration -= delta;
		
		abilityOneCooldown = abilityOneBaseCooldown;
	
		
		AttackObjectHandler attackObject = GetNode<AttackObjectHandler>("RigidBody2D");
		attackObject.isInAttackState = true;
		
		if(isUp == true)
		{
			AnimatedSprite2D.Animation = "StrongThrustUp";
			
		}
		else if(isDown == true)
		{
			AnimatedSprite2D.Animation = "StrongThrustDown";
		}
		else if(isLeft == true)
		{
			AnimatedSprite2D.Animation = "StrongThrustLeft";
		}
		else if(isRight == true)
		{
			AnimatedSprite2D.Animation = "StrongThrustRight";
		}
	
	}
	
	/// <summary>
	/// Called every frame while Wrath of Spear is active; the speed and damage boosts hold until
	/// _Process restores the base values once the ability stops.
	/// </summary>
	public void UseWrathOfSpear(double delta)
	{
		moveSpeed = boostedSpeed;
		damage = boostedDamage;
		
		abilityOneDuration -= delta;
		
		abilityOneCooldown = abilityOneBaseCooldown;
		
		
		
		// One heal per activation, gated by canHeal: health from 300 up to below 400 is raised to
		// 400, lower health gains 100, so 250 becomes 350.
		if(health < 400.0f && health >= 300.0f &&canHeal == true)
		{
			health = 400.0f;
			canHeal = false;
			hasHealed = true;
		}
		else if(health < 300.0f && canHeal == true)
		{
			health += 100.0f;
			canHeal = false;
			hasHealed = true;
		}
		GD.Print("Focus active");
		
	}
	/// <summary>
	/// Writes the same three values as the death path in _Process, overwriting the save files.
	/// </summary>
	public void SaveStats()
	{
		File.WriteAllText(levelFile, level.ToString());
		File.WriteAllText(expFile, Experience.ToString());
		File.WriteAllText(moneyFile, Money.ToString());
		
	}
	
	
}

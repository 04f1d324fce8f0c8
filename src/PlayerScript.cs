/*
 * Drives a Godot 2D player body: _Ready loads saved level, experience, money, potions, weapon and
 * ability choice from text files under playerData, derives damage, health and the experience
 * threshold from the level, and picks one of two abilities. Each _Process frame then reads input
 * and runs, in order, movement, blocking, dashing, attacking, the ability timers, death and potion
 * use. The methods share state through flag fields: isMovingUp/Down/Left/Right hold this frame's
 * input, and isUp/isDown/isLeft/isRight hold the last facing that IdleHandler, HandleAttack,
 * BlockAttacks and Dash read. Health is lowered by OnEnemyEntersCollision, and the same four stat
 * files are written on death and by SaveStats.
 */
using Godot;
using System.Linq;

public partial class PlayerScript : CharacterBody2D
{
	/// <summary>
	/// Copied into baseSpeed in _Ready; while no ability is running, _Process resets it to
	/// baseSpeed every frame.
	/// </summary>
	[Export]public float moveSpeed = 150f;

	private float boostedSpeed;
	private float baseSpeed;
	[Export]private PackedScene powerSwordStrike;
	/// <summary>
	/// Used as linetoRead-1, so the weapon and ability files are read from their first line (index
	/// 0).
	/// </summary>
	private int linetoRead = 1;

	/// <summary>
	/// Overwritten in _Ready by baseHealth, so the exported value does not survive startup.
	/// </summary>
	[Export]public float health = 400;
	[Export]public int damage = 100;
	public int baseDamage;
	public int boostedDamage;
	/// <summary>
	/// Starting value before _Ready adds 300 per saved level.
	/// </summary>
	public int baseHealth =400;
	

	public bool isDashing;
	/// <summary>
	/// Counts up while dashing; the dash ends when it reaches 0.5 seconds.
	/// </summary>
	public double dashTimer;
	public bool canDash;
	/// <summary>
	/// Counts up while canDash is false; dashing is allowed again once it passes 2 seconds.
	/// </summary>
	public double canDashTimer;

	/// <summary>
	/// Relative paths, so System.IO resolves them against the process working directory.
	/// </summary>
	string filepath = "playerData/Chosenability.txt";
	public string levelFile = "playerData/Level.txt";
	public string expFile = "playerData/Experience.txt";
	public string moneyFile = "playerData/Money.txt";
	string ability;
	string weaponFile = "playerData/WeaponId.txt";
	public string potionFile = "playerData/potCount.txt";
	public int Money = 100;
	public int Experience =0;
	int experienceNeededtolevelup = 100;
	public int level = 1;

	//ability 1
	[Export]public double abilityOneCooldown;
	[Export]public double abilityOneDuration;
	public double abilityOneBaseDuration;
	public double abilityOneBaseCooldown;
	/// <summary>
	/// The first block lasts 1 second; after each block ends it is reset to 2, so every later block
	/// lasts 2 seconds.
	/// </summary>
	public double blockingTimer = 1;
	private bool canUseAbilityOne;
	private bool usingAbilityOne;
	private bool canHeal;
	private bool hasHealed;

	private bool canMove;
	public bool canbeHit;
	private double powerSwordTimer;
	public int numberOfPots;
	public bool isMovingUp;
	public bool isMovingDown;
	public bool isMovingRight;
	public bool isMovingLeft;
	

	public bool isUp;
	public bool isDown;
	public bool isLeft;
	public bool isRight;
	public bool isIdle;
	public bool isAttacking;
	
	public bool PowerSword;
	public bool BurstofHate;

	public bool locationDetermined;
	private bool isblocking;
	public float gravity = (float)ProjectSettings.GetSetting("physics/2d/default_gravity");
    /// <summary>
    /// The order matters: missing files are created first so every int.Parse below has input, and
    /// the level loop runs before baseDamage, boostedDamage and health are copied from the results.
    /// </summary>
    public override void _Ready()
    {	
		AnimatedSprite2D animatedsprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		animatedsprite2D.Play();
		animatedsprite2D.Animation = "Idle right";
		//FileStuff
		
		if(!System.IO.File.Exists(levelFile)){
			System.IO.File.WriteAllText(levelFile,level.ToString());
		}
		if(!System.IO.File.Exists(potionFile)){
			System.IO.File.WriteAllText(potionFile,0.ToString());
		}
		if(!System.IO.File.Exists(moneyFile)){
			System.IO.File.WriteAllText(moneyFile,Money.ToString());
		}
		if(!System.IO.File.Exists(expFile)){
			System.IO.File.WriteAllText(expFile,Experience.ToString());
		}
		if(System.IO.File.Exists(potionFile)){
			numberOfPots = int.Parse(System.IO.File.ReadAllText(potionFile));
		}
		
		if(System.IO.File.Exists(weaponFile)){
			// ElementAtOrDefault returns null for an empty file, and the comparison then fails, so
			// no bonus is added.
			string weaponType = System.IO.File.ReadLines(weaponFile).ElementAtOrDefault(linetoRead-1);
			if(weaponType == "1165"){
				GD.Print("1165!");
				damage += 500;

			}
		}
		// int.Parse throws on text that is not an integer, so a hand-edited stat file stops _Ready
		// here or below.
		string levelType = System.IO.File.ReadAllText(levelFile);
		GD.Print(levelType);
		GD.Print(level);
		level = int.Parse(levelType);
		Money = int.Parse(System.IO.File.ReadAllText(moneyFile));
		
		// Each saved level adds 200 damage, 300 base health and 100 to the experience threshold. For
		// example, level 2 gives baseHealth 400 + 600 = 1000 and a threshold of 100 + 200 = 300.
		for(int i = 0; i < level; i++){
			damage += 200;
			baseHealth += 300;
			experienceNeededtolevelup += 100;
	
		}
		
		Experience = int.Parse(System.IO.File.ReadAllText(expFile));
		if(System.IO.File.Exists(filepath)){
			ability = System.IO.File.ReadLines(filepath).ElementAtOrDefault(linetoRead-1);
		}
		else{
			GD.Print("Not yet avaliable");
		}
		// Only these two exact strings enable an ability; anything else, or a missing file
		// (ability stays null), takes the last branch.
		if(ability == "Sword of Power"){
			PowerSword = true;
			BurstofHate = false;
			// Sword of Power ignores the exported cooldown and uses 10 seconds; Burst of Hate
			// keeps the exported cooldown and duration.
			abilityOneCooldown = 10;
			abilityOneBaseCooldown = abilityOneCooldown;
			powerSwordTimer = 0.1;
			canUseAbilityOne = true;

		}
		else if(ability == "Burst of Hate"){
			BurstofHate = true;
			PowerSword = false;
			abilityOneBaseDuration = abilityOneDuration;
			abilityOneBaseCooldown = abilityOneCooldown;
			// Starting at 0 makes the first _Process frame take the duration-expired branch, which
			// restores abilityOneDuration from abilityOneBaseDuration.
			abilityOneDuration = 0;
			canUseAbilityOne = true;
			GD.Print("Silly goober Time");
		}
		else{
			canUseAbilityOne = false;
			GD.Print("Read file failure");
		}
		// Snapshot after the level loop, e.g. level 1 with no weapon bonus: damage 300,
		// boostedDamage 500, baseHealth 700, speed 150 and boosted 450.
		baseSpeed = moveSpeed;
		health = baseHealth;
		boostedSpeed = moveSpeed + 300;
		baseDamage = damage;
		boostedDamage = damage + 200;
		
		GD.Print("Sword of Power: " + PowerSword);
		GD.Print("Burst of Hate: " + BurstofHate);
		GD.Print(ability);
		GD.Print("Pointless text");
		GD.Print("Base Damage: " + damage + " Boosted Damage: " + boostedDamage);
		GD.Print("Base Speed: " + moveSpeed + " Boosted Damage: " + boostedSpeed);

		// Runs after the ability branches, so the flag starts true even when the last branch set
		// it false.
		canUseAbilityOne = true;
		canMove = true;
		canDash = true;
		
		
    }
	

    /// <summary>
    /// Each frame handles movement, then block, dash, attack and ability input, then the timers,
    /// death and potion use; these steps read the flags set earlier in the same frame.
    /// </summary>
    public override void _Process(double delta)
    {
         // Only one branch runs per frame. A single held direction takes its own branch, and two held
         // directions on different axes take a diagonal branch below.
         if(Input.IsActionPressed("move_right") && !Input.IsActionPressed("move_up") && !Input.IsActionPressed("move_down") && canMove){
            isMovingRight = true;
            isMovingLeft = false; 
            isMovingUp = false;
            isMovingDown = false;
            PlayerMovement();
         }
         else if(Input.IsActionPressed("move_left") && !Input.IsActionPressed("move_up") && !Input.IsActionPressed("move_down") && canMove){
            isMovingLeft = true;
            isMovingRight = false;
            isMovingUp = false;
            isMovingDown = false;
            PlayerMovement();
          }
         else if(Input.IsActionPressed("move_up") && !Input.IsActionPressed("move_right") && !Input.IsActionPressed("move_left") && canMove){
            isMovingUp = true;
            isMovingDown = false;
            isMovingLeft = false;
            isMovingRight = false;
            PlayerMovement();  
          }
         else if(Input.IsActionPressed("move_down") && !Input.IsActionPressed("move_right") && !Input.IsActionPressed("move_left") && canMove){
            isMovingDown = true;
            isMovingUp = false;
            isMovingLeft = false;
            isMovingRight = false;
            PlayerMovement();   
         }
         else if(Input.IsActionJustReleased("move_right")){
            IdleHandler();
         }
         else if(Input.IsActionJustReleased("move_left")){
           IdleHandler();  
         }
         else if(Input.IsActionJustReleased("move_up")){
            IdleHandler();  
         }
         else if(Input.IsActionJustReleased("move_down")){
            IdleHandler();   
         }
         else if(Input.IsActionPressed("move_right") && Input.IsActionPressed("move_up") && canMove){
            isMovingUp = true;
            isMovingRight = true;
            isMovingDown = false;
            isMovingLeft = false;
            PlayerMovement();
            GD.Print("Should move both");
         }
          else if(Input.IsActionPressed("move_left") && Input.IsActionPressed("move_up") && canMove){  
            isMovingLeft = true;
            isMovingUp = true;
            isMovingRight = false;
            isMovingDown = false;
            PlayerMovement();
            GD.Print("Should move both");
         }
         else if(Input.IsActionPressed("move_right") && Input.IsActionPressed("move_down") && canMove){
            isMovingRight = true;
            isMovingDown = true;
            isMovingLeft = false;
            isMovingUp = false;
            PlayerMovement();
            GD.Print("Should move both");
         }
         else if(Input.IsActionPressed("move_left") && Input.IsActionPressed("move_down") && canMove){ 
            isMovingLeft = true;
            isMovingDown = true;
            isMovingRight = false;
            isMovingUp = false;
            PlayerMovement();
            GD.Print("Should move both");
         }
        if(Input.IsActionJustPressed("Block")){
            BlockAttacks();

        }
        if(isblocking){
			blockingTimer -= delta;
		}
		// Ends a block: movement and hits are restored, the body leaves the "Blocking" group added
		// by BlockAttacks, and the timer is set to 2 for the next block.
		if(blockingTimer <= 0){
			isblocking = false;
			IdleHandler();
			blockingTimer = 2;
			canMove = true;
			RemoveFromGroup("Blocking");
			canbeHit = true;
		}
		 if(Input.IsActionJustPressed("Dash") && canDash){
			
			Dash();
		}
		// While dashing, the body sits on and scans only physics layer 2, so it does not collide
		// with anything that is only on layer 1.
		if(isDashing){
			dashTimer += delta;
			SetCollisionLayerValue(2, true);
			SetCollisionLayerValue(1, false);
			SetCollisionMaskValue(2, true);
			SetCollisionMaskValue(1, false);
			
			canDash = false;
		}
		if(dashTimer >= 0.5){
			isDashing = false;
			dashTimer = 0;
			// Assigning 2 replaces the whole layer bitmask with layer 2; the next calls then clear
			// layer 2 and set layer 1, leaving the body on layer 1 only.
			CollisionLayer = 2;
			SetCollisionLayerValue(2, false);
			SetCollisionLayerValue(1, true);
			SetCollisionMaskValue(2, false);
			SetCollisionMaskValue(1, true);
			canDash = false;
		 }
		 // canDash went false in the dash's first frame, so this timer counts from the dash start;
		 // a new dash is allowed just over 2 seconds after the last one began.
		 if(!canDash){
			canDashTimer += delta;
		 }
		 if(canDashTimer >2){
			 canDash = true;
			 canDashTimer = 0;
		 }
		 if(Input.IsActionJustPressed("attack")){
            HandleAttack();
        }
		if(Input.IsActionJustPressed("Ability one") && canUseAbilityOne){
				usingAbilityOne = true;
				GD.Print("Ability Activating");
			}
		if(usingAbilityOne){
			if(PowerSword){
				UsePowerSword(delta);
			}
			else if(BurstofHate){
				UseBurstOfHate(delta);
			}
		}

		// While idle the cooldown counts down, and speed and damage return to base, which undoes
		// the Burst of Hate boost.
		if(!usingAbilityOne){
			abilityOneCooldown -= delta;
			moveSpeed = baseSpeed;
			damage = baseDamage;
			hasHealed = false;
		}
		if(abilityOneCooldown <= 0){
			canUseAbilityOne = true;
		}

		
		// Reached when the duration runs out; this also blocks reuse until the cooldown check
		// above sets canUseAbilityOne again on a later frame.
		if(abilityOneDuration <= 0){
			usingAbilityOne = false;
			canUseAbilityOne = false;
			abilityOneDuration = abilityOneBaseDuration;
			usingAbilityOne = false;
			
		}
		// The threshold is a fixed 400, not baseHealth, so a heal is armed only while health is
		// below 400 and the ability is running.
		if(health <400 && usingAbilityOne && !hasHealed){
			canHeal = true;
		}
		// Writes the same four files as SaveStats before removing the node.
		if(health <= 0){
			System.IO.File.WriteAllText(levelFile,level.ToString());
			System.IO.File.WriteAllText(expFile,Experience.ToString());
			System.IO.File.WriteAllText(moneyFile,Money.ToString());
			System.IO.File.WriteAllText(potionFile,numberOfPots.ToString());
			GD.Print("You died");
			QueueFree();
		}
		// Each potion adds 150, capped at baseHealth; e.g. baseHealth 700 and health 600 gives
		// 750, clamped to 700.
		if(Input.IsActionJustPressed("usePotion") && numberOfPots > 0){
			numberOfPots -= 1;
			health += 150;
			if(health >= baseHealth){
				health = baseHealth;
			}
		}
		
    }

    
	/// <summary>
	/// Velocity is rebuilt from zero on each call, and only the first matching branch applies.
	/// Diagonals move at moveSpeed on both axes, about 1.41 times the straight speed (150 gives
	/// about 212). The attacking branches come before the diagonal ones, so moving right and down
	/// while isAttacking matches the "Attack down" branch and moves only vertically.
	/// </summary>
	private void PlayerMovement(){
		 var velocity = Velocity;
		 AnimatedSprite2D animatedsprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		 velocity.X = 0;
		 velocity.Y = 0;
		 
		 if(isMovingRight && !isMovingUp && !isMovingDown && !isAttacking){
			velocity.X = moveSpeed;
			animatedsprite2D.Animation = "Walk right";
			isRight = true;
			isUp = false;
			isLeft = false; 
            isDown = false;
			isIdle = false;
       }
       else if(isMovingLeft && !isMovingUp && !isMovingDown && !isAttacking){
			velocity.X = -moveSpeed;
			animatedsprite2D.Animation = "Walk left";
			isLeft = true;
			isRight = false;
			isUp = false; 
           	isDown = false;
			isIdle = false;
      }
      else if(isMovingUp && !isMovingRight && !isMovingLeft && !isAttacking){
          	velocity.Y = -moveSpeed;
			animatedsprite2D.Animation = "Walk up";
			isUp = true;
			isDown = false;
			isLeft = false; 
            isRight = false;
			isIdle = false;
      }
      else if(isMovingDown && !isMovingRight && !isMovingLeft && !isAttacking){
         	velocity.Y = moveSpeed;
			animatedsprite2D.Animation = "Walk down";
			isDown = true;
			isLeft = false;
			isRight = false; 
            isUp = false;
			isIdle = false;
      }
	  else if(isMovingDown && isAttacking){
			velocity.Y = moveSpeed;
			animatedsprite2D.Animation = "Attack down";
			isDown = true;
			isLeft = false;
			isRight = false; 
            isUp = false;
			isIdle = false;
	  }
	  else if(isMovingUp && isAttacking){
          	velocity.Y = -moveSpeed;
			animatedsprite2D.Animation = "Attack up";
			isUp = true;
			isDown = false;
			isLeft = false; 
            isRight = false;
			isIdle = false;
	  }
	  else if(isMovingRight && isAttacking){
			velocity.X = moveSpeed;
			animatedsprite2D.Animation = "Attack right";
			isRight = true;
			isUp = false;
			isLeft = false; 
             isDown = false;
			isIdle = false;
	   }
	   else if(isMovingLeft && isAttacking){
			velocity.X = -moveSpeed;
			animatedsprite2D.Animation = "Attack left";
			isLeft = true;
			isRight = false;
			isUp = false; 
            isDown = false;
			isIdle = false;
	  }
	  else if(isMovingRight && isMovingUp){
			velocity.X = moveSpeed;
			velocity.Y = -moveSpeed;
			isRight = true;
			isUp = true;
			isDown = false;
			isLeft = false;
			animatedsprite2D.Animation = "Walk up";
	  }
	  else if(isMovingLeft && isMovingUp){
			velocity.X = -moveSpeed;
			velocity.Y =  -moveSpeed;
			isLeft = true;
			isUp = true;
			isRight = false;
			isDown = false;
			animatedsprite2D.Animation = "Walk up";
	  }
	  else if(isMovingRight && isMovingDown){
		velocity.X = moveSpeed;
		velocity.Y = moveSpeed;
		isRight = true;
		isDown = true;
		isLeft = false;
		isUp = false;
		animatedsprite2D.Animation = "Walk down";
	  }
	  else if(isMovingLeft && isMovingDown){
		velocity.X = -moveSpeed;
		velocity.Y = moveSpeed;
		isLeft = true;
		isDown = true;
		isRight = false;
		isUp = false;
		animatedsprite2D.Animation = "Walk down";
	  }
	  //Possible level up code that can be usefull
	  	if(Experience >= experienceNeededtolevelup){
			level += 1;
			Experience -= experienceNeededtolevelup;
			experienceNeededtolevelup += 100;
			// baseDamage takes effect because _Process resets damage to baseDamage whenever no
			// ability is running.
			baseDamage += 50;
			baseHealth += 100;
			health = baseHealth;
			Money += 100;
		}
		Velocity = velocity;
		MoveAndSlide();

	}
   

	/// <summary>
	/// Uses the last facing with priority up, down, right, left, so after moving up-right it shows
	/// "Idle up"; with no facing set yet, the animation is left unchanged.
	/// </summary>
	public void IdleHandler(){
		AnimatedSprite2D animatedsprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
			if(isUp){
			animatedsprite2D.Animation = "Idle up";
			isIdle = true;
		 }
		 else if(isDown){
			animatedsprite2D.Animation = "Idle down";
            isIdle = true;
		 }
		 else if(isRight){
			animatedsprite2D.Animation = "Idle right";
			isIdle = true;
		 }
		 else if(isLeft){
			animatedsprite2D.Animation = "Idle left";
			isIdle = true;
		 }
	}
	/// <summary>
	/// Changes only the animation, with priority down, left, right, up; it sets no flags.
	/// </summary>
	public void HandleAttack(){
		
		AnimatedSprite2D animatedsprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		
		if(isDown){
			animatedsprite2D.Animation = "Attack down";
		}
		else if(isLeft){
			animatedsprite2D.Animation = "Attack left";
			
		}
		else if(isRight){
			animatedsprite2D.Animation = "Attack right";
			
		}
		else if(isUp){
			animatedsprite2D.Animation = "Attack up";
			
		}
	}
	


	/// <summary>
	/// Slime damage is skipped while attacking, blocking or dashing, while goblin damage has no
	/// such checks and flame walls only skip it during a dash. GetNode with the body's own path
	/// resolves back to that body, typed as the enemy class so its attack value can be read.
	/// </summary>
	public void OnEnemyEntersCollision(Node body){
		if(body.IsInGroup("Slime")){
			canbeHit = true;
			
			if(!isAttacking && body.IsInGroup("Slime") && !isblocking && !isDashing){
				if(body is SlimeEnemy){
					SlimeEnemy slimeEnemyNode = GetNode<SlimeEnemy>(body.GetPath());
					health -= slimeEnemyNode.attack;
					canbeHit = true;
				}
				else if(body is FireSlime){
					FireSlime fireSlimeNode = GetNode<FireSlime>(body.GetPath());
					health -= fireSlimeNode.attack;
					canbeHit = true;
				}
			}
		}
		if(body.IsInGroup("Goblin")){
			canbeHit = true;
			
			if(body.IsInGroup("Goblin")){
				if(body is Goblin){
					Goblin goblinEnemyNode = GetNode<Goblin>(body.GetPath());
					health -= goblinEnemyNode.attack;
					canbeHit = true;
				}
			}
		}
		if(body.IsInGroup("FlameWall") && !isDashing){
			health -= 50;
		}
		// Any body in the "HealthPotion" group adds one potion; this method does not remove it.
		if(body.IsInGroup("HealthPotion")){
			numberOfPots += 1;
		}
		
		GD.Print(body);
	}
	/// <summary>
	/// Only slimes change canbeHit on exit.
	/// </summary>
	public void OnEnemyExitCollision(Node2D body){
		if(body.IsInGroup("Slime")){
			canbeHit = false;
		}
	}
	/// <summary>
	/// The four checks are separate ifs, so each match overwrites the animation and the last one
	/// wins; facing up and right gives "Block Right". The timer in _Process ends the block.
	/// </summary>
	public void BlockAttacks(){
		AnimatedSprite2D animatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		AddToGroup("Blocking");
		canbeHit = false;
		isblocking = true;
		if(isMovingUp || isUp){
			animatedSprite2D.Animation = "Block Up";
			canMove = false;
            isblocking = true;
		}
		if(isMovingDown || isDown){
			animatedSprite2D.Animation = "Block Down";
			canMove = false;
            isblocking = true;
		}
		if(isMovingLeft || isLeft){
			animatedSprite2D.Animation = "Block Left";
			canMove = false;
            isblocking = true;
		}
		if(isMovingRight || isRight){
			animatedSprite2D.Animation = "Block Right";
			canMove = false;
            isblocking = true;
		}
	}
	/// <summary>
	/// Each matching direction adds moveSpeed + 55000 on its axis, so a diagonal facing dashes on
	/// both axes. MoveAndSlide runs once, inside this call, and the idle animation chosen
	/// afterwards replaces the dash animation before the call returns.
	/// </summary>
	public void Dash(){
		GD.Print("Goober");
		var velocity = Velocity;
		
		isDashing = true;
		AnimatedSprite2D animatedSprite2D = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
		
		velocity.X = 0;
		velocity.Y = 0;
		if(isUp || isMovingUp){
			velocity.Y -= moveSpeed + 55000;
			animatedSprite2D.Animation = "Dash up";
			GD.Print("Dashing up...");
		}
		if(isDown || isMovingDown){
			velocity.Y += moveSpeed + 55000;
			animatedSprite2D.Animation = "Dash down";
			GD.Print("Dashing down...");
		}
		if(isLeft || isMovingLeft){
			velocity.X -= moveSpeed + 55000;
			animatedSprite2D.Animation = "Dash left";
			GD.Print("Dashing left...");
		}
		if(isRight || isMovingRight){
			velocity.X += moveSpeed + 55000;
			animatedSprite2D.Animation = "Dash right";
			GD.Print("Dashing right...");
		}
			Velocity = velocity;
			MoveAndSlide();

		if(isUp){
			animatedSprite2D.Animation = "Idle up";
		}
		if(isDown){
			animatedSprite2D.Animation = "Idle down";
		}
		if(isLeft){
			animatedSprite2D.Animation = "Idle left";
		}
		if(isRight){
			animatedSprite2D.Animation = "Idle right";
		}
		
	}
	/// <summary>
	/// This runs every frame while the ability is active. Each frame adds a new strike child,
	/// placed by movement direction, and the ability ends once powerSwordTimer drops to 0 or below (0.1
	/// seconds per use).
	/// </summary>
	public void UsePowerSword(double delta){
		
		PowerSwordStrike newPowerSword = powerSwordStrike.Instantiate<PowerSwordStrike>();
		AddChild(newPowerSword);
		
		canMove = false;
		powerSwordTimer -= delta;
		// Held at the full cooldown every frame of the ability, so the countdown in _Process only
		// starts after it ends.
		abilityOneCooldown = abilityOneBaseCooldown;
		// On the last frame the strike made this frame is queued for freeing, but its position is
		// still set below.
		if(powerSwordTimer <= 0){
			powerSwordTimer = 0.1;
			usingAbilityOne = false;
			canUseAbilityOne = false;
			locationDetermined = false;
			canMove = true;
			newPowerSword.QueueFree();
		}
		// Offsets are relative to the player because the strike is a child; if no movement flag is
		// set, it stays at the child's default position.
		if(isMovingDown){
			newPowerSword.Position = new Vector2(15,100);
			locationDetermined = true;
		}
		else if(isMovingUp){
			newPowerSword.Position = new Vector2(-15,-100);
			locationDetermined = true;
		}
		else if(isMovingRight){
			newPowerSword.Position = new Vector2(150,0);
			locationDetermined = true;
		}
		else if(isMovingLeft){
			newPowerSword.Position = new Vector2(-150,0);
			locationDetermined = true;
		}
	}
	
	/// <summary>
	/// Speed and damage are raised every frame while the duration counts down; once it reaches 0,
	/// _Process ends the ability, and its idle branch restores base speed and damage.
	/// </summary>
	public void UseBurstOfHate(double delta){
		moveSpeed = boostedSpeed;
		damage = boostedDamage;
		abilityOneDuration -= delta;
		abilityOneCooldown = abilityOneBaseCooldown;
		// Health from 300 to 399 is topped up to 400, and health below 300 gains 100. Both
		// branches consume canHeal, so only one heal happens per activation.
		if(health < 400 && health >= 300 && canHeal){
			health = 400;
			canHeal = false;
			hasHealed = true;
			
		}
		else if(health <300 && canHeal){
			health += 100;
			canHeal = false;
			hasHealed = true;
		}
		GD.Print("Burst of Hate Active");
	}

	/// <summary>
	/// Writes the same values _Ready reads back with int.Parse.
	/// </summary>
	public void SaveStats(){
		System.IO.File.WriteAllText(levelFile,level.ToString());
		System.IO.File.WriteAllText(expFile,Experience.ToString());
		System.IO.File.WriteAllText(moneyFile,Money.ToString());
		System.IO.File.WriteAllText(potionFile,numberOfPots.ToString());
	}
}

/*
 * Drives one melee enemy. _Ready scales its stats once from the linked player's level and a saved
 * weapon ID. _Process then runs every frame to trade contact damage, roll a temporary ability,
 * chase the target, pay rewards on death and move. The enter and exit handlers set or clear the
 * chase target and remember which of the two player types is present, while the hit handlers
 * toggle CanHitWhileColliding and apply direct hits. Speed and damage are overwritten during the
 * frame and restored from baseSpeed and baseDamage captured in _Ready.
 */
using Godot;
using System;

public partial class Goblin : CharacterBody2D
{
    /// <summary>
    /// Computed each frame and copied into the CharacterBody2D Velocity property just before
    /// MoveAndSlide.
    /// </summary>
    private Vector2 velocity = Vector2.Zero;
    [Export]
    private int Speed = 200;
    private Node2D target;
    private AnimatedSprite2D animatedSprite;
    [Export]
    public int health = 1200;
    [Export]
    private int damage = 20;
    [Export]
    private bool isBoss;
    [Export]
    public PackedScene healthPot;
    [Export]
    public int attack = 500;
    [Export]
    private int boostedSpeed;
    /// <summary>
    /// Subtracted from the player's damage on contact hits, and also copied into damage while the
    /// ability is active.
    /// </summary>
    [Export]
    private int increasedDefense;
    /// <summary>
    /// Captured from the exported values in _Ready before anything changes them, so _Process can
    /// restore them.
    /// </summary>
    private int baseSpeed;
    private int baseDamage;
    private bool isMoving;
    [Export]
    private PlayerScript playerScript;
    [Export]
    private PlayerScriptSpear spearPlayer;
    private ProgressBar progressBar;
    [Export]
    private int lowEXP = 45;
    [Export]
    private int highEXP = 70;
    [Export]
    private int lowMoney =50;
    [Export]
    private int highMoney = 100;
    /// <summary>
    /// Seconds since the last ability roll; a new roll happens every 10 seconds.
    /// </summary>
    private double decideToUse = 0;
    private double abilityCooldown = 0;
    private double abilityTime = 2;
    private double attackTimer = 2;
    /// <summary>
    /// One generator serves both the ability rolls and the experience and money rewards.
    /// </summary>
    System.Random shouldUse = new System.Random();
    private bool isUsingAbility;
    private bool shouldChoose;
    private bool CanHitWhileColliding;
    /// <summary>
    /// Lets each player swing count once during contact; it clears when the player stops attacking.
    /// </summary>
    private bool hasBeenHit;
    private int canUse;
    /// <summary>
    /// Relative path, so it resolves against the process working directory.
    /// </summary>
    private string weaponFile = "playerData/WeaponId.txt";


    public override void _Ready()
	{
        animatedSprite = GetNode<AnimatedSprite2D>("AnimatedSprite2D");
        progressBar = GetNode <ProgressBar>("ProgressBar");
        animatedSprite.Play();
        animatedSprite.Animation = "Idle";
        progressBar.MaxValue = health;
        shouldChoose = true;
        baseSpeed = Speed;
        baseDamage = damage;
        hasBeenHit = false;

        if(playerScript != null)
        {
            // Each pass adds only when the level is at least 15. Below 15 nothing changes, while
            // at level 15 the 15 passes add 1500 attack, 5250 health, 375 defense, 375 to both EXP
            // bounds and 1500 to both money bounds.
            for(int i = 0; i < playerScript.level; i++)
            {
                if (playerScript.level >= 15)
                {
                    attack += 100 ;
                    health += 350;
                    increasedDefense += 25;
                    lowEXP += 25;
                    highEXP += 25;
                    lowMoney += 100;
                    highMoney += 100;
                }
            }
        }

        else if(spearPlayer != null)
        {
            // Same scaling for the spear player, used only when no PlayerScript is linked.
            for (int i = 0; i < spearPlayer.level; i++)
            {
                if (spearPlayer.level >= 15)
                {
                    attack += 100;
                    health += 350;
                    increasedDefense += 25;
                    lowEXP += 25;
                    highEXP += 25;
                    lowMoney += 100;
                    highMoney += 100;
                }
            }
        }

        // Bosses skip the weapon bonus; Int32.Parse throws if the file holds anything but an
        // integer.
        if (System.IO.File.Exists(weaponFile) && isBoss == false)
        {
            string weaponNumber = System.IO.File.ReadAllText(weaponFile);
            int weaponInt = Int32.Parse(weaponNumber);

            // Only this weapon ID adds the 3000 health and 520 defense.
            if(weaponInt == 1165)
            {
                health += 3000;
                increasedDefense += 520;
            }
        }
    }

    // Called every frame. 'delta' is the elapsed time since the previous frame.
    public override void _Process(double delta)
	{
        // The timer keeps falling while out of contact, so the first hit after touching can land
        // at once.
        attackTimer -= delta;

        if(CanHitWhileColliding == true && attackTimer <= 0)
        {
            GD.Print("Should be hitting");
            // Reset before the can-be-hit checks, so a moment when the player can't be hit still
            // uses up the 2-second window.
            attackTimer = 2;
            if (playerScript != null)
            {
                if (playerScript.canbeHit == true)
                {
                    playerScript.health -= damage;
                    GD.Print("Should take damage, Current Health: " + playerScript.health);
                }
            }

            // Not an else branch, so if both player references are set both take the hit.
            if (spearPlayer != null)
            {
                if (spearPlayer.canBeHit == true)
                {
                    spearPlayer.health -= damage;
                    GD.Print("Should Take Damage, Current health at: " + spearPlayer.health);
                }
            }
        }

        if(CanHitWhileColliding == true)
        {
            GD.Print("Should be while colliding");
            if(playerScript != null)
            {
                if (playerScript.isAttacking == true && hasBeenHit == false)
                {
                    // hasBeenHit stops a held attack from subtracting every frame.
                    health -= playerScript.damage - increasedDefense;
                    hasBeenHit = true;
                }

                if (playerScript.isAttacking == false)
                {
                    hasBeenHit = false;
                    animatedSprite.Animation = "Attack";
                }
            }

            else if(spearPlayer != null)
            {
                if(spearPlayer.isAttacking == true && hasBeenHit == false)
                {
                    health -= spearPlayer.damage - increasedDefense;
                    hasBeenHit = true;
                    GD.Print("Should lose HP");
                }

                if(spearPlayer.isAttacking == false)
                {
                    hasBeenHit = false;
                }
                
            }
        }

        // This copy lasts only until the restore near the end of _Process. The contact hit, which
        // runs first next frame, therefore reads baseDamage or, during the ability,
        // increasedDefense.
        if (playerScript != null)
        {
            damage = playerScript.damage;
        }

        else if(spearPlayer != null)
        {
            damage = spearPlayer.damage;
        }
        

        decideToUse += delta;
        abilityCooldown += delta;
        // Next(1, 8) yields 1 to 7, and the roll is held for the whole 10-second window.
        if(decideToUse >= 10)
        {
            canUse = shouldUse.Next(1, 8);
            decideToUse = 0;
        }


        // A roll of 1, 3 or 5 fires once 20 seconds have passed since the last ability.
        if(abilityCooldown >= 20 && (canUse == 1 || canUse == 3 || canUse == 5))
        {
            isUsingAbility = true;
            shouldChoose = false;
        }

        if(isUsingAbility == true)
        {
            abilityTime -= delta;
            Speed = boostedSpeed;
            damage = increasedDefense;
            isUsingAbility = true;
        }

        if (abilityTime <= 0)
        {
            abilityTime = 2;
            abilityCooldown = 0;
            Speed = baseSpeed;
            damage = baseDamage;
            shouldChoose = true;
            isUsingAbility = false;
        }

        // Uses the previous frame's velocity, since velocity is recomputed below.
        if(velocity.X > 0)
        {
            animatedSprite.FlipH = true;
        }

        else
        {
            animatedSprite.FlipH = false;
        }

        if(target != null)
        {
            // Normalizing keeps chase speed equal to Speed at any distance.
            var directionalVector = (target.GlobalPosition - GlobalPosition).Normalized();

            velocity = directionalVector * Speed;
            isMoving = true;
        }

        else
        {
            velocity = Vector2.Zero;
            isMoving = false;
        }

        // QueueFree removes the node only at the end of the frame, so the rest of this call still
        // runs.
        if (health <= 0)
        {
            if(playerScript != null && isBoss == false)
            {
                // Random.Next excludes the upper bound, so with the defaults experience is 45 to
                // 69 and money 50 to 99.
                playerScript.Experience += shouldUse.Next(lowEXP, highEXP);
                playerScript.Money += shouldUse.Next(lowMoney,highMoney);
                // Only this branch drops a potion, placed at the enemy's position under the same
                // parent.
                var potInstance = healthPot.Instantiate<Node2D>();
                GetParent().AddChild(potInstance);
                potInstance.Position = Position;
                QueueFree();
            }

            else if(spearPlayer != null && isBoss == false)
            {
                spearPlayer.Experience += shouldUse.Next(lowEXP, highEXP);
                spearPlayer.Money += shouldUse.Next(lowMoney, highMoney);
                QueueFree();
            }

            else if(playerScript != null && isBoss == true)
            {
                playerScript.Experience += 3000;
                playerScript.Money += 4000;
                QueueFree();
            }

            else if(spearPlayer != null && isBoss == true)
            {
                spearPlayer.Experience += 3000;
                spearPlayer.Money += 4000;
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

        

        // Outside the ability this undoes the player-damage copy, so Speed and damage end the
        // frame at their base values.
        if(isUsingAbility == false)
        {
            Speed = baseSpeed;
            damage = baseDamage;
        }

        Velocity = velocity;
        MoveAndSlide();

        //Updating progress bar
        progressBar.Value = health;
    }

    private void OnPlayerEntered(Node body)
    {
        // Both type checks run independently, so the last match decides target.
        if(body is PlayerScript player)
        {
            playerScript = player;
            target = player;
        }

        if(body is PlayerScriptSpear spearP)
        {
            spearPlayer = spearP;
            target = spearP;
        }
    }

    private void OnPlayerExited(Node body)
    {
        // Clears only the chase target; the player references stay set, so contact damage, hit
        // handling and death rewards still use them.
        if (body is PlayerScript)
        {
            target = null;
        }

        if(body is PlayerScriptSpear)
        {
            target = null;
        }
    }

    public void OnHitTaken(Node body)
    {
        if(playerScript != null)
        {
            // Direct hits from this group take the player's full damage with no defense
            // subtracted, unlike the contact path in _Process.
            if(body.IsInGroup("Player Attack") == true)
            {
                GD.Print("You hit the guy");
                health -= playerScript.damage;
                playerScript.isAttacking = false;
            }
        }

        else if(spearPlayer != null)
        {
            if(body.IsInGroup("Player Attack") == true)
            {
                GD.Print("You hit the guy");
                health -= spearPlayer.damage;
                spearPlayer.isAttacking = false;
            }
        }

        // A flat 20 regardless of which player is linked.
        if(body.IsInGroup("PowerSword") == true)
        {
            GD.Print("Ability Landed");
            health -= 20;
        }

        // OnExitHit checks the same three groups, so the flag turns off only when a matching body
        // leaves.
        if((body.IsInGroup("Player") == true || body.IsInGroup("Blocking") == true) || body.IsInGroup("Player Attack") == true)
        {
            GD.Print("Colliding");
            CanHitWhileColliding = true;
        }
    }

    public void OnExitHit(Node body)
    {
        if((body.IsInGroup("Player") == true || body.IsInGroup("Blocking") == true) || body.IsInGroup("Player Attack") == true)
        {
            GD.Print("No longer colliding");
            CanHitWhileColliding = false;
        }
    }
}

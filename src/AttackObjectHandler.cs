/*
 * Runs a one-second attack for the assigned player. The attack input starts it, and each frame
 * adds delta to a timer while the player is flagged as attacking and moved from the Player group
 * to Player Attack. When the timer reaches one second, the groups and flag are restored and the
 * player's idle handler runs.
 */
using Godot;

public partial class AttackObjectHandler : RigidBody2D
{
	/// <summary>
	/// Counts the seconds of the current attack and goes back to zero once it reaches 1.
	/// </summary>
	private double timer = 0;
	public bool isInAttackState = false;
	[Export] PlayerScript playerScript;
	[Export] PlayerScriptSpear spearPlayer;
	public override void _Ready()
	{
	}

	// Called every frame. 'delta' is the elapsed time since the previous frame.
	public override void _Process(double delta)
	{
		// A press during an attack is ignored, so attacks neither restart nor stack.
		if (Input.IsActionJustPressed("attack") && !isInAttackState)
		{
			isInAttackState = true;
			GD.Print("Starting attack!");
		}

		if (playerScript != null)
		{
			if (isInAttackState)
			{
				timer += delta; 
				AddToGroup("Player Attack");
				playerScript.isAttacking = true;
				GD.Print("You should be Attacking");
				playerScript.AddToGroup("Player Attack");
				playerScript.RemoveFromGroup("Player");
			}
		}

		else if(spearPlayer != null)
		{
			if (isInAttackState)
			{
				timer += delta;
				AddToGroup("Player Attack");
				spearPlayer.isAttacking = true;

				GD.Print("You should be Attacking");
				spearPlayer.AddToGroup("Player Attack");
				spearPlayer.RemoveFromGroup("Player");
			}
		}

		// At 60 frames per second, delta is about 0.0167, so the attack ends after about 60
		// frames.
		if (timer >= 1)
		{
			timer = 0;
			if(spearPlayer != null)
			{
				isInAttackState = false;
				RemoveFromGroup("Player Attack");
				spearPlayer.RemoveFromGroup("Player Attack");
				spearPlayer.AddToGroup("Player");
				spearPlayer.isAttacking = false;

				GD.Print("Attack should end...");
				spearPlayer.IdleHandler();
			}

			else if(playerScript != null)
			{
				isInAttackState = false;
				RemoveFromGroup("Player Attack");
				playerScript.RemoveFromGroup("Player Attack");
				playerScript.AddToGroup("Player");
				playerScript.isAttacking = false;

				GD.Print("Attack should end...");
				playerScript.IdleHandler();
			}
		}

		
	}
}

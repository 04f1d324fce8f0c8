/*
 * Shows a sword-strike sprite that frees itself after timer seconds and, each frame, turns its
 * animation toward the player's movement direction.
 */
using Godot;

public partial class PowerSwordStrike : AnimatedSprite2D
{
    private PlayerScript playerScript;
    [Export] double timer = 1;
    private SlimeEnemy enemy;
    public override void _Ready()
	{
        Play();
        // The parent node must be a PlayerScript, or this cast fails.
        playerScript = GetParent<PlayerScript>();
        Animation = "Inactive";
	}

	public override void _Process(double delta)
	{
        timer -= delta;
        Play();
        if (timer <= 0)
        {
            QueueFree();
        }
        // Later checks override earlier ones, so moving up and left at once shows "Left".
        if (playerScript.isMovingUp == true) {
            Animation = "Up";
        }
        if (playerScript.isMovingDown == true)
        {
            Animation = "Down";
        }
        if (playerScript.isMovingRight == true)
        {
            Animation = "Right";
        }
        if (playerScript.isMovingLeft == true)
        {
            Animation = "Left";
        }
       

    }
    public void ChooseAnimation() { 
    }
}

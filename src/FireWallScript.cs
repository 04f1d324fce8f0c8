/*
 * Frees this body once its countdown runs out, and re-enables the fire wall on its FireSlime
 * parent.
 */
using Godot;

public partial class FireWallScript : RigidBody2D
{
	public double timer = 10;


	public override void _Ready()
	{
	}


	public override void _Process(double delta)
	{
		var parent = GetParent<FireSlime>();

		// The timer counts down in seconds, so the default lasts ten.
		timer -= delta;
		if (timer <= 0)
		{
			QueueFree();
			parent.canUseFireWall = true;
		}
		
	}
}

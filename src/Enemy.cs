/*
 * A physics-driven character body that clears its motion every frame and checks a movement flag
 * before moving.
 */
using Godot;

public partial class Enemy : CharacterBody2D
{
	[Export]
	private int moveSpeed = 400;

	private Variant motion = Vector2.Zero;

	private CharacterBody2D player;

	bool canMove;


	public override void _Ready()
	{

		
	}

	public override void _Process(double delta)
	{
		// Reset each frame, so motion never carries over.
		motion = Vector2.Zero;



		if (canMove == true)
		{
		

		
		}
	}

	public void OnEntered(Node2D body)
	{

	}

	public void OnExited(Node2D body)
	{
	}
}

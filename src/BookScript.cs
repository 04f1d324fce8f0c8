/*
 * Hides this panel when its close handler is called; the node stays in the tree and can be shown
 * again.
 */
using Godot;

public partial class BookScript : Control
{
	
	// Called when the node enters the scene tree for the first time.
	public override void _Ready()
	{
	}

	// Called every frame. 'delta' is the elapsed time since the previous frame.
	public override void _Process(double delta)
	{
	}

	public void OnCloseButton()
	{
		Hide();
	}
}

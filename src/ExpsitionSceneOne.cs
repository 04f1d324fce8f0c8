/*
 * Steps through three exposition labels on successive presses of the Block action, then loads
 * nextScene; holding Space skips straight to nextScene at any point.
 */
using Godot;


public partial class ExpsitionSceneOne : Control
{
	[Export] public Label labelOne;
	[Export] public Label labelTwo;
	[Export] public Label labelThree;
	
	[Export] public string nextScene;
	
	public int timesClicked = 0;
	
	/// <summary>
	/// Cleared after each step and set again only when Block is released, so one press advances at
	/// most one step even though later checks run in the same frame.
	/// </summary>
	private bool canClick;
	
	public override void _Ready()
	{
		
	}
	
	public override void _Process(double delta)
	{
		if(Input.IsActionJustPressed("Block") && timesClicked == 0)
		{
			labelOne.Visible = false;
			labelTwo.Visible = true;
			timesClicked ++;
			canClick = false;
		}
		if (Input.IsActionJustReleased("Block"))
		{
			canClick = true;
		}
		
		if(Input.IsActionJustPressed("Block") && timesClicked == 1 && canClick)
		{
			System.Threading.Thread.Sleep(1000);
			labelTwo.Visible = false;
			labelThree.Visible = true;
			timesClicked ++;
			canClick = false;
		}
		if(Input.IsActionJustPressed("Block") && timesClicked == 2 && canClick)
		{
			GetTree().ChangeSceneToFile(nextScene);
		}
		
		if(Input.IsKeyPressed(Key.Space))
		{
			GetTree().ChangeSceneToFile(nextScene);
		}
    }

	
}

/*
 * Swaps the running scene for one of two scene file paths set in the editor, with one public
 * method per destination.
 */
using Godot;

public partial class ExploreMenuScript : Control
{
	[Export]private string areaOneone;
	[Export]private string areaOnetwo;
	
	private string areaOneProgress = "playerData/AreaOneProgress.txt";
	public override void _Ready()
	{
	}

	public override void _Process(double delta)
	{
	}

	public void ExploreAreaOneone()
	{
		GetTree().ChangeSceneToFile(areaOneone);
	}

	public void ExploreAreaOnETWO()
	{
		GetTree().ChangeSceneToFile(areaOnetwo);
	}
}

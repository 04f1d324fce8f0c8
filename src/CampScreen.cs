using Godot;

public partial class CampScreen : Control
{
    public string save = "playerData/gameSaveFile.txt";
    public override void _Ready()
	{
        // Stores this scene's path each time the camp loads, making the camp the point the game
        // resumes from.
        System.IO.File.WriteAllText(save, GetTree().CurrentScene.SceneFilePath);
    }

	public override void _Process(double delta)
	{
	}
public void ExploreButton() { 
		Control panel = GetNode<Control>("Explore Panel");
		Control panel2 = GetNode<Control>("Shop Panel");
		// Toggles this panel; opening it hides the shop panel so only one shows at a time.
		if (panel.Visible == true){
			panel.Visible= false;
		}
		else if (panel.Visible == false){
			panel.Visible= true;
			panel2.Visible= false;

		}
	}
	public void ShopButton() { 
		Control panel = GetNode<Control>("Shop Panel");
		Control panel2 = GetNode<Control>("Explore Panel");
		// Mirrors ExploreButton with the panels swapped.
		if (panel.Visible == true){
			panel.Visible= false;
		}
		else if (panel.Visible == false){
			panel.Visible= true;
			panel2.Visible= false;
		}
	}
	public void QuitButton() { 
		GetTree().Quit(); //gets the overall scene and then exit the game
	}
}

/*
 * Saves the camp scene's path as the resume point each time it loads, and lets two buttons toggle
 * the Explore and Shop panels so that at most one is open at a time.
 */
using Godot;

public partial class CampScreen : Control
{
    public string save = "playerData/gameSaveFile.txt";
    public override void _Ready()
	{
        // Overwrites the save file each time the camp loads; WriteAllText throws if the playerData
        // folder does not exist.
        System.IO.File.WriteAllText(save, GetTree().CurrentScene.SceneFilePath);
    }

	public override void _Process(double delta)
	{
	}
public void ExploreButton() { 
		Control explorePanel = GetNode<Control>("Explore Panel");
		Control shopPanel = GetNode<Control>("Shop Panel");
		// Pressing the button of an open panel closes it, and opening it also hides the shop
		// panel.
		if (explorePanel.Visible == true){
			explorePanel.Visible= false;
		}
		else if (explorePanel.Visible == false){
			explorePanel.Visible= true;
			shopPanel.Visible= false;

		}
	}
	public void ShopButton() { 
		Control shopPanel = GetNode<Control>("Shop Panel");
		Control explorePanel = GetNode<Control>("Explore Panel");
		if (shopPanel.Visible == true){
			shopPanel.Visible= false;
		}
		else if (shopPanel.Visible == false){
			shopPanel.Visible= true;
			explorePanel.Visible= false;
		}
	}
	public void QuitButton() { 
		GetTree().Quit(); //gets the overall scene and then exit the game
	}
}

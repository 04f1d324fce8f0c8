/*
 * Runs the main menu: on load it makes sure the save folder and file exist and focuses the play
 * button, and its public methods serve as button handlers that switch scenes, toggle the
 * instructions panel or quit. The save file holds one scene path, which SaveGame writes and
 * LoadGame changes to.
 */
using Godot;
using System;
using System.IO;
public partial class MenuScript : Node
{
	/// <summary>
	/// Relative to the process working directory, and the same path PauseMenu.OnSave writes the
	/// current scene path to.
	/// </summary>
	string filePath = "playerData/gameSaveFile.txt";
	[Export]string newGame;
	

	public override void _Ready()
	{
		// The folder is created first because File.WriteAllText throws when the directory is
		// missing.
		if (!Directory.Exists("playerData"))
			{
				Directory.CreateDirectory("playerData");
			}
		// The file is seeded only when absent, so an existing save survives reopening the menu.
		if(!File.Exists(filePath))
		{
			File.WriteAllText(filePath, "googysilly");
		}

		//Grabs focus when play is first pressed
		var button = GetNode<Button>("Main/PlayButton");
		button.GrabFocus();
		button.GrabClickFocus();

	}

	public override void _Process(double delta)
	{
		//Testing Mouse Input
		if(Input.IsActionJustPressed("ui_click"))
		{
			InputEventMouseButton inputEventMouseButton = new InputEventMouseButton();
			inputEventMouseButton.ButtonIndex = MouseButton.None;
			inputEventMouseButton.Pressed = true;
			GD.Print("Clicked");
		}
	}

	public void SaveGame()
	{

		//Saving the current scene path
		string save = GetTree().CurrentScene.SceneFilePath;

		//Clears the saved file
		if(File.Exists(filePath))
		{
			File.Delete(filePath);
			GD.Print("File Deleted");
		}

		File.WriteAllText(filePath, save);
		GD.Print("String saved to file: " + filePath);
	}

	public void LoadGame()
	{
		// The whole file text is used as the scene path, so it must hold one written by SaveGame
		// or PauseMenu.OnSave.
		string load = File.ReadAllText(filePath);
		GetTree().ChangeSceneToFile(load);
		
	}

	public void OnButtonPressed()
	{
		GetTree().ChangeSceneToFile(newGame);
	}

	public void BackToMenu()
	{
		GetTree().ChangeSceneToFile("res://Menus/main_menu.tscn");
	}

	public void OnInstructionsPressed()
	{
		var buttons = GetNode<Control>("Main");
		var instructions = GetNode<Control>("Instructions");

		buttons.Visible = false;
		instructions.Visible = true;
	}

	public void OnBackButtonPressed()
	{
		var buttons = GetNode<Control>("Main");
		var instructions = GetNode<Control>("Instructions");

		instructions.Visible = false;
		buttons.Visible = true;
	}

	public void OnQuitButtonPress()
	{
		GetTree().Quit();
	}
}

/*
 * Shows and hides an in-game pause panel on the open_menu action and provides button handlers that
 * save progress before retrying, returning to the main menu or quitting. Progress is written as
 * plain text, one value per file, to paths each exported player script supplies. Either player may
 * be unassigned, and only assigned ones are written. OnSave also stores the current scene path in
 * the file MenuScript.LoadGame reads back.
 */
using Godot;
using System.IO;
public partial class PauseMenu : Node
{
	/// <summary>
	/// Tracks whether the panel is shown; it changes only in _Process, not in OpenMenu or
	/// CloseMenu.
	/// </summary>
	bool isOpen = false;
	/// <summary>
	/// Set only when open_menu is released while the panel is open, so the press that opened the
	/// menu cannot also close it.
	/// </summary>
	bool canCloseMenu = false;

	[Export] public PlayerScript swordPlayer;
	[Export] public PlayerScriptSpear spearPlayer;

	string saveFile = "playerData/gameSaveFile.txt";
	public override void _Ready()
	{
		var menu = GetNode<Control>("Control");
		menu.Visible = false;
	}

	public override void _Process(double delta)
	{
		// Trace: a press opens the panel with canCloseMenu still false, so the close check below
		// fails in the same frame; releasing sets canCloseMenu, and the next press closes the
		// panel and clears it again.
		if(Input.IsActionJustPressed("open_menu")&&isOpen == false)
		{
			OpenMenu();
			isOpen = true;
			GD.Print("HAHAHHA");
		}

		if(Input.IsActionJustPressed("open_menu")&&isOpen == true&&canCloseMenu == true)
		{
			
			CloseMenu();
			isOpen = false;
			GD.Print("If this appears IMMEDIATLYE after presdsing esc, oh shit...");
			canCloseMenu = false;
		}

		if (Input.IsActionJustReleased("open_menu") && isOpen == true)
		{
			canCloseMenu = true;
		}


	}


	//Getting the Pause Menu
	public void OpenMenu()
	{
		var menu = GetNode<Control>("Control");
		menu.Visible = true;
	}

	public void CloseMenu()
	{
		var menu = GetNode<Control>("Control");
		menu.Visible = false;
	}

	/// <summary>
	/// Writes each assigned player's level, money, experience and potion count, then reloads the
	/// current scene. The same four writes repeat in OnBackToMenu, OnSave and OnQuit, so a change
	/// to the saved fields must be made in all of them.
	/// </summary>
	public void OnRetry()
	{
		if(swordPlayer != null)
		{
			File.WriteAllText(swordPlayer.levelFile, swordPlayer.level.ToString());
			File.WriteAllText(swordPlayer.moneyFile, swordPlayer.Money.ToString());
			File.WriteAllText(swordPlayer.expFile, swordPlayer.Experience.ToString());
			File.WriteAllText(swordPlayer.potionFile, swordPlayer.numberOfPots.ToString());
		}

		if(spearPlayer != null)
		{
			File.WriteAllText(spearPlayer.levelFile, spearPlayer.level.ToString());
			File.WriteAllText(spearPlayer.moneyFile, spearPlayer.Money.ToString());
			File.WriteAllText(spearPlayer.expFile, spearPlayer.Experience.ToString());
			File.WriteAllText(spearPlayer.potionFile, spearPlayer.numberOfPots.ToString());
		}
		
		GetTree().ReloadCurrentScene();
	}

	public void OnBackToMenu()
	{
		// The scene change is requested before the player values are written; the writes still run
		// within this same call.
		GetTree().ChangeSceneToFile("res://Menus/main_menu.tscn");
		if(swordPlayer != null)
		{
			File.WriteAllText(swordPlayer.levelFile, swordPlayer.level.ToString());
			File.WriteAllText(swordPlayer.moneyFile, swordPlayer.Money.ToString());
			File.WriteAllText(swordPlayer.expFile, swordPlayer.Experience.ToString());
			File.WriteAllText(swordPlayer.potionFile, swordPlayer.numberOfPots.ToString());
		}

		if(spearPlayer != null)
		{
			File.WriteAllText(spearPlayer.levelFile, spearPlayer.level.ToString());
			File.WriteAllText(spearPlayer.moneyFile, spearPlayer.Money.ToString());
			File.WriteAllText(spearPlayer.expFile, spearPlayer.Experience.ToString());
			File.WriteAllText(spearPlayer.potionFile, spearPlayer.numberOfPots.ToString());
		}

	}

	public void OnSave()
	{
		if(swordPlayer != null)
		{
			File.WriteAllText(swordPlayer.levelFile, swordPlayer.level.ToString());
			File.WriteAllText(swordPlayer.moneyFile, swordPlayer.Money.ToString());
			File.WriteAllText(swordPlayer.expFile, swordPlayer.Experience.ToString());
			File.WriteAllText(swordPlayer.potionFile, swordPlayer.numberOfPots.ToString());
		}

		if(spearPlayer != null)
		{
			File.WriteAllText(spearPlayer.levelFile, spearPlayer.level.ToString());
			File.WriteAllText(spearPlayer.moneyFile, spearPlayer.Money.ToString());
			File.WriteAllText(spearPlayer.expFile, spearPlayer.Experience.ToString());
			File.WriteAllText(spearPlayer.potionFile, spearPlayer.numberOfPots.ToString());
		}

		// The scene's resource path is stored so the main menu's LoadGame can return to this
		// level.
		string currentScene = GetTree().CurrentScene.SceneFilePath;

		File.WriteAllText(saveFile, currentScene);
	}

	public void OnQuit()
	{
		if(swordPlayer != null)
		{
			File.WriteAllText(swordPlayer.levelFile, swordPlayer.level.ToString());
			File.WriteAllText(swordPlayer.moneyFile, swordPlayer.Money.ToString());
			File.WriteAllText(swordPlayer.expFile, swordPlayer.Experience.ToString());
			File.WriteAllText(swordPlayer.potionFile, swordPlayer.numberOfPots.ToString());
		}

		if(spearPlayer != null)
		{
			File.WriteAllText(spearPlayer.levelFile, spearPlayer.level.ToString());
			File.WriteAllText(spearPlayer.moneyFile, spearPlayer.Money.ToString());
			File.WriteAllText(spearPlayer.expFile, spearPlayer.Experience.ToString());
			File.WriteAllText(spearPlayer.potionFile, spearPlayer.numberOfPots.ToString());
		}
		
		GetTree().Quit();
	}
}

/*
 * When a node in the Player group enters, its level, money and experience are written as text to
 * file paths held on that player, and only then is the exported nextScene loaded.
 */
using Godot;
using System.IO;

public partial class Area2D : Godot.Area2D
{
	[Export] public string nextScene;
	private PlayerScript swordPlayer;
	private PlayerScriptSpear spearPlayer;

	public override void _Ready()
	{
		AddToGroup("AreaChange");
	}

	// Called every frame. 'delta' is the elapsed time since the previous frame.
	public override void _Process(double delta)
	{

	}

	public void OnAreaEntered(Node body)
	{
		// Other bodies are ignored. A Player that is neither script type still changes the scene
		// but saves nothing.
		if(body.IsInGroup("Player"))
		{
			if(body is PlayerScript)
			{
				swordPlayer = (PlayerScript)body;
				File.WriteAllText(swordPlayer.levelFile, swordPlayer.level.ToString());
				File.WriteAllText(swordPlayer.moneyFile, swordPlayer.Money.ToString());
				File.WriteAllText(swordPlayer.expFile, swordPlayer.Experience.ToString());

			}
			else if (body is PlayerScriptSpear)
			{
				spearPlayer = (PlayerScriptSpear)body;
				File.WriteAllText(spearPlayer.levelFile, spearPlayer.level.ToString());
				File.WriteAllText(spearPlayer.moneyFile, spearPlayer.Money.ToString());
				File.WriteAllText(spearPlayer.expFile, spearPlayer.Experience.ToString());
			}
			GetTree().ChangeSceneToFile(nextScene);

		}
	}
}

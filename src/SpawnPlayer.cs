/*
 * Reads the first line of a relative text file once, when the node is ready, and instantiates the
 * matching player scene. The player is attached under the node at the exported path, or under this
 * node when that lookup gives null.
 */
using Godot;
using System.IO;
using System.Linq;

public partial class SpawnPlayer : Node
{
	private PackedScene playerSword = GD.Load<PackedScene>("res://player/Player (sword).tscn");
	private PackedScene playerSpear = GD.Load<PackedScene>("res://player/Player (Spear).tscn");
	private string optionOne = "Sword";
	private string textInFile;
	private string weaponChosen = "playerData/WeaponChosen.txt";
	/// <summary>
	/// One-based: 1 selects the first line. If the file has fewer lines, ElementAtOrDefault yields
	/// null.
	/// </summary>
	private int lineToRead = 1;
	[Export] string placeBelow;

	// Called when the node enters the scene tree for the first time.
	public override void _Ready()
	{
		textInFile = File.ReadLines(weaponChosen).ElementAtOrDefault(lineToRead - 1);
		Node node = GetNode<Node>(placeBelow);
        	if (node != null){
				// Matching is exact and case-sensitive. An unmatched or null value spawns nothing.
				switch(textInFile) {
					case "Sword":
						GD.Print("Should be placed right!");
						PlayerScript playerSwordScript = playerSword.Instantiate<PlayerScript>();
						node.AddChild(playerSwordScript);
						break;
						case "Spear":
						GD.Print("Spawning the spear guy!");
						PlayerScriptSpear playerSpearScript = playerSpear.Instantiate<PlayerScriptSpear>();
						node.AddChild(playerSpearScript);
						break;
					default:
						GD.Print("FIX YOUR COOOOOOOODE AADJHASKLDKASDKL");
						break;
				}
        	}else if(node == null){
				if(textInFile == "Sword"){
					GD.Print("Sword is your weapon");
					PlayerScript playerSwordScript = playerSword.Instantiate<PlayerScript>();
					AddChild(playerSwordScript);
				}else {
					GD.Print("This code sucks, fix it!");
				}
			}


			GD.Print(textInFile);
	}
	
	// Called every frame. 'delta' is the elapsed time since the previous frame.
	public override void _Process(double delta)
	{
	}
}

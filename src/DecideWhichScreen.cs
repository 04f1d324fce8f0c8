/*
 * Shows the sword or spear screen according to the weapon name saved in the shared text file; both
 * start hidden.
 */
using Godot;
using System.IO;

public partial class DecideWhichScreen : Node
{
	public string path = "playerData/WeaponChosen.txt";
	[Export] public Control sword;
	[Export] public Control spear;
	public override void _Ready()
	{
		sword.Visible = false;
		spear.Visible = false;

		string weaponUsed = File.ReadAllText(path);

		// The comparison is exact and case-sensitive, so any other text, even with trailing
		// whitespace, leaves both hidden.
		if(weaponUsed == "Sword")
		{
			sword.Visible = true;
		}
		else if(weaponUsed == "Spear")
		{
			spear.Visible = true;
		}
	}

	// Called every frame. 'delta' is the elapsed time since the previous frame.
	public override void _Process(double delta)
	{
	}
}

/*
 * Saves the exported weapon name to a relative text file when any body enters, replacing any
 * earlier choice, then loads the first-skill scene.
 */
using Godot;
using System.IO;

public partial class ChooseWeapon : StaticBody2D
{
	[Export] private string weapon;
	string filePath = "playerData/WeaponChosen.txt";
	public override void _Ready()
	{
	}

	// Called every frame. 'delta' is the elapsed time since the previous frame.
	public override void _Process(double delta)
	{
	}

	public void OnBodyEntered(Node body)
	{
		System.IO.File.WriteAllText(filePath, weapon);
		GetTree().ChangeSceneToFile("res://ChooseFirstSkill.tscn");

	}
}

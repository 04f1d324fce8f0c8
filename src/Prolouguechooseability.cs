/*
 * Starts a new game from the chosen ability: each of the four handlers stores its ability name,
 * deletes saved progress files, writes the name to Chosenability.txt and loads the exported next
 * scene. The handlers differ only in the name they store.
 */
using Godot;
using System.IO;

public partial class Prolouguechooseability : Control
{
    private string ability;
 private string filepath = "playerData/Chosenability.txt";
    /// <summary>
    /// Set in the editor to the path of the scene loaded after a choice.
    /// </summary>
    [Export] private string nextScene;
    public string levelFile = "playerData/Level.txt";
    public string expFile = "playerData/Experience.txt";
    public string moneyFile = "playerData/Money.txt";
    private string weaponFile = "playerData/WeaponId.txt";
    public string potCount = "playerData/potCount.txt";
    public string AreaOneProgress = "playerData/AreaOneProgress.txt";

    public override void _Ready()
	{
	}

	public override void _Process(double delta)
	{
	}
	public void PowerSwordChosen()
	{
		ability = "Sword of Power";
        // Clears progress from any earlier run; File.Delete ignores files that do not exist, so a
        // first play works too.
        File.Delete(levelFile);
        File.Delete(expFile);
        File.Delete(moneyFile);
        File.Delete(weaponFile);
        File.Delete(potCount);
        File.Delete(AreaOneProgress);
        // Overwrites any earlier choice instead of appending to it.
        System.IO.File.WriteAllText(filepath, ability);
		GetTree().ChangeSceneToFile(nextScene);
	}
	public void BurstOfHateChosen() {
		ability = "Burst of Hate";
        File.Delete(levelFile);
        File.Delete(expFile);
        File.Delete(moneyFile);
        File.Delete(weaponFile);
        File.Delete(potCount);
        File.Delete(AreaOneProgress);
        System.IO.File.WriteAllText(filepath, ability);
		GetTree().ChangeSceneToFile(nextScene);
	}
	public void StrongThrustChosen() {
		ability = "Strong Thrust";
        File.Delete(levelFile);
        File.Delete(expFile);
        File.Delete(moneyFile);
        File.Delete(weaponFile);
        File.Delete(potCount);
        File.Delete(AreaOneProgress);
        System.IO.File.WriteAllText(filepath, ability);
		GetTree().ChangeSceneToFile(nextScene);
	}
	public void WrathOfSpear(){ 
		// Same steps as the other handlers, with this ability name.
		ability = "Wrath of Spear";
        File.Delete(levelFile);
        File.Delete(expFile);
        File.Delete(moneyFile);
        File.Delete(weaponFile);
        File.Delete(potCount);
        File.Delete(AreaOneProgress);
        System.IO.File.WriteAllText(filepath, ability);
      
		GetTree().ChangeSceneToFile(nextScene);
	}
}

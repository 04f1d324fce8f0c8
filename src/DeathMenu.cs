/*
 * Hides this menu while a character of the saved weapon type exists and shows it once that
 * character is gone. _Ready reads the weapon file once to set the sword or spear flag, then
 * _Process checks the spawner's first child every frame.
 */
using Godot;
using System.Linq;
using System.IO;

public partial class DeathMenu : Control
{
    public PlayerScript player;
    public PlayerScriptSpear spearPlayer;
    public string weaponChosen = @"playerData/WeaponChosen.txt";
    bool spear;
    bool sword;
    public override void _Ready()
    {

        // Only the first line is read. A missing line gives null, and any value other than Sword
        // or Spear sets neither flag, so _Process never changes visibility.
        if (File.ReadAllLines(weaponChosen).ElementAtOrDefault(0) == "Sword")
        {
            GD.Print("Sword player!");
            player = GetParent().GetNode("Player Spawner").GetNode("spawnPlayer").GetChild<PlayerScript>(0);
            sword = true;
        }
        else if (File.ReadAllLines(weaponChosen).ElementAtOrDefault(0) == "Spear")
        {
            spearPlayer = GetParent().GetNode("Player Spawner").GetNode("spawnPlayer").GetChild<PlayerScriptSpear>(0);
            spear = true;
            GD.Print("Spear player");


        }

    }
    public override void _Process(double delta)
    {
        if (sword == true)
        {
            player = GetParent().GetNode("Player Spawner").GetNode("spawnPlayer").GetChild<PlayerScript>(0);

            if (player != null)
            {

                Visible = false;

            }

            // A null first child under spawnPlayer counts as the character being gone, and that is
            // what reveals the menu.
            if (player == null)
            {
                GD.Print("Silly");
                Visible = true;
            }
        }
        else if (spear == true)
        {
            spearPlayer = GetParent().GetNode("Player Spawner").GetNode("spawnPlayer").GetChild<PlayerScriptSpear>(0);

            if (spearPlayer == null)
            {

                Visible = true;

            }


            else
            {
                Visible = false;
            }
        }
    }
    public void OnRetry()
    {
        // Retry reloads whatever scene is active, which restarts the current level.
        GetTree().ReloadCurrentScene();
    }

    public void OnBackToCamp()
    {
        GetTree().ChangeSceneToFile("res://Scene structure/Camp/camp.tscn");


    }

    public void OnQuit()
    {

        GetTree().Quit();

    }
}

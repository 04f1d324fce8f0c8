/*
 * Mirrors the watched character's stats onto the HUD's bars and labels. Whichever of the two
 * exported character references is set drives the display. _Ready sizes the health bar from base
 * health, and _Process rereads every value each frame, so the HUD follows changes without needing
 * signals.
 */
using Godot;

public partial class PlayerUI : Control
{
    [Export] private PlayerScript playerScript;
   [Export] private PlayerScriptSpear spearPlayer;
    public string path = @"Chosenability.txt";
    public override void _Ready()
    {
        var health = GetNode<ProgressBar>("HealthBar");
        var cooldown = GetNode<ProgressBar>("Skill Cooldown");

        if(playerScript != null)
        {
            health.MaxValue = playerScript.baseHealth;
        }

        // This check comes after the sword check, so if both references are set, the spear's base
        // health wins. The same order in _Process lets the spear's values overwrite the sword's.
        if(spearPlayer != null)
        {
            health.MaxValue = spearPlayer.baseHealth;
        }


    }
  
    public override void _Process(double delta)
    {
        var health = GetNode<ProgressBar>("HealthBar");
        var cooldown = GetNode<ProgressBar>("Skill Cooldown");
        var level = GetNode<Label>("Level");
        var money = GetNode<Label>("Money");
        var experience = GetNode<Label>("EXP");
        var potions = GetNode<Label>("Potions");

        if(playerScript != null)
        {
            health.Value = playerScript.health;
            level.Text = "Level: " + playerScript.level;
            money.Text = "Money: " + playerScript.Money;
            experience.Text = "EXP: " + playerScript.Experience;
            cooldown.Value = playerScript.abilityOneCooldown;
            cooldown.MaxValue = playerScript.abilityOneBaseCooldown;         
            // Only the sword branch shows the potion count. For a spear character, the label keeps
            // whatever visibility and text the scene gave it.
            potions.Visible = true;
            potions.Text = "Healing potions: " + playerScript.numberOfPots;
        }

        if(spearPlayer != null)
        {
            health.Value = spearPlayer.health;
            level.Text = "Level: " + spearPlayer.level;
            money.Text = "Money: " + spearPlayer.Money;
            experience.Text = "EXP: " + spearPlayer.Experience;
            cooldown.Value = spearPlayer.abilityOneCooldown;
            cooldown.MaxValue = spearPlayer.abilityOneBaseCooldown;

        }

    }
}

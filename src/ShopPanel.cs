using Godot;
using System.IO;
using System.Linq;

public partial class ShopPanel : Control
{
private string weaponFile = "playerData/WeaponId.txt";
private string weaponChosen = "playerData/WeaponChosen.txt";
private string weapon;
public string moneyFile = "playerData/Money.txt";
public string potCount = "playerData/potCount.txt";
private int money;
private int numberofPots;
[Export]private Label moneyText;
public int linetoRead = 1;
public override void _Ready()
	{
		GD.Print(weapon);
		// Only the first line of the chosen-weapon file is read; an empty file leaves weapon null,
		// so neither picture is shown.
		weapon = File.ReadLines(weaponChosen).ElementAtOrDefault(linetoRead - 1);
		// Creates the weapon file with the placeholder 0, which is no weapon id, only if it is absent;
		// an existing file is left untouched.
		if (!File.Exists(weaponFile))
		{
			File.WriteAllText(weaponFile,"0");
		}
		
		// Money.txt must exist and hold only an integer, or reading it here throws.
		money = int.Parse(File.ReadAllText(moneyFile));
		moneyText.Text = "Money: " + money.ToString();
	}

	// Called every frame. 'delta' is the elapsed time since the previous frame.
	public override void _Process(double delta)
	{
		TextureRect sword = GetNode<Node>("Weapon Specific").GetNode<TextureRect>("Sword");
		TextureRect spear = GetNode<Node>("Weapon Specific").GetNode<TextureRect>("Spear");
		// While the panel is hidden both weapon pictures are turned off; a weapon other than Sword
		// or Spear leaves their visibility as it was.
		if (Visible)
		{
			if (weapon == "Sword")
			{
				sword.Visible = true;
				spear.Visible = false;
				
			}
			else if (weapon == "Spear")
			{
				
				spear.Visible = true;
				sword.Visible = false;
			}
			
		}
		else
		{
			sword.Visible = false;
			spear.Visible = false;
		}
		
	}

	

	public void BuyHealthPotions()
	{
		GD.Print("Yep!");
		// A potion costs 140, so with 300 saved the player ends at 160 and one more potion.
		if (money >= 140)
		{
			money -= 140;
			// With no count file the first purchase starts the count at 1 instead of reading.
			if (!File.Exists(potCount))
			{
				File.WriteAllText(potCount,"1");
				numberofPots = 1;

			}
			else
			{
				GD.Print("Good so far!");
				numberofPots = int.Parse(File.ReadAllText(potCount));
				numberofPots ++;
				GD.Print(numberofPots);
			}
			
			File.WriteAllText(potCount,numberofPots.ToString());
			File.WriteAllText(moneyFile, money.ToString());
			money = int.Parse(File.ReadAllText(moneyFile));
			GD.Print(File.ReadAllText(potCount));
			moneyText.Text = "Money: " + money.ToString();
		}
		
		

	}

	public void BuyHunterWeapon()
	{
		GD.Print("Should have hunter weapon");
		// The hunter weapon costs 2000; the weapon file gets 1165 whether or not it exists.
		if (money >= 2000)//an added condition that will check if user has enough money to purchase wepaon
		{
			money -= 2000;
			if (!File.Exists(weaponFile))
			{
				File.WriteAllText(weaponFile,1165.ToString());
			}
			else
			{
				File.WriteAllText(weaponFile,1165.ToString());
			}
			File.WriteAllText(moneyFile, money.ToString());
			moneyText.Text = "Money: " + money.ToString();
		}
		
	}
	
}

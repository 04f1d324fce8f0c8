/*
 * Places enemyNumber enemies at random points when the node enters the tree, choosing each enemy's
 * kind from a roll of 1 to 10. The slimes and goblins flags decide which rolls produce an enemy. A
 * roll that belongs to a disabled kind spawns nothing, so the real count can fall below
 * enemyNumber.
 */
using Godot;
using System;

public partial class SpawnEnemies : Node2D
{
	[Export] private float radius = 100;
	[Export] private float enemyNumber = 20;
	
	[Export] public PackedScene slime;
	[Export] public PackedScene fireSlime;
	[Export] public PackedScene Goblin;
	public Node2D centralNode;
	
	
	[Export] private bool slimes;
	[Export] private bool goblins;
	
	private int xPos, yPos;
	
	[Export] private int Xmargin, Ymargin, Width, Height; 
	
	private Random chooseType = new Random();
	private Random randomX = new Random();
	private Random randomY = new Random();

	public override void _Ready()
	{
		for(int i = 0; i < enemyNumber; i++)
		{
			// Random.Next excludes its upper bound, so X lies in [Xmargin, Width) and Y in
			// [Ymargin, Height); Width and Height act as far edges, not sizes.
			xPos = randomX.Next(Xmargin, Width);
			yPos = randomY.Next(Ymargin, Height);
				
			// Next(1, 11) yields 1 to 10: rolls 1, 4 and 7 give a slime (30%), 5 and 10 a fire
			// slime (20%), and 2, 3, 6, 8 and 9 a goblin (50%), each only when its flag is set.
			int randomType = chooseType.Next(1, 11);

			// The slimes flag gates every slime roll: 1, 4, 5, 7 and 10.
			if(slimes == true && (randomType == 1 || randomType == 4 || randomType == 5 || randomType == 7 || randomType == 10))
			{
				if(randomType == 1 || randomType == 4 || randomType == 7)
				{
					// Position is local, so each spawn point is an offset from this SpawnEnemies
					// node.
					Vector2 spawnPosition = new Vector2(xPos, yPos);
					SlimeEnemy slimeAppear = slime.Instantiate<SlimeEnemy>();
					AddChild(slimeAppear);
					slimeAppear.Position = spawnPosition; 
				}
				else if(randomType == 5 || randomType == 10)
				{
					Vector2 spawnPosition = new Vector2(xPos, yPos);
					FireSlime fireSlimeAppear = fireSlime.Instantiate<FireSlime>();
					AddChild(fireSlimeAppear);
					fireSlimeAppear.Position = spawnPosition; 
				}
			}
			if(goblins == true && randomType == 2)
			{
				Vector2 spawnPosition = new Vector2(xPos, yPos);
				Goblin goblinAppear = Goblin.Instantiate<Goblin>();
				AddChild(goblinAppear);
				goblinAppear.Position = spawnPosition; 
			}
			else if(goblins == true && randomType == 3)
			{
				Vector2 spawnPosition = new Vector2(xPos, yPos);
				Goblin goblinAppear = this.Goblin.Instantiate<Goblin>();
				AddChild(goblinAppear);
				goblinAppear.Position = spawnPosition;
			}
			else if(goblins == true && randomType == 6)
			{
				Vector2 spawnPosition = new Vector2(xPos, yPos);
				Goblin goblinAppear = this.Goblin.Instantiate<Goblin>();
				AddChild(goblinAppear);
				goblinAppear.Position = spawnPosition;
			}
			else if(goblins == true && randomType == 8)
			{
				Vector2 spawnPosition = new Vector2(xPos, yPos);
				Goblin goblinAppear = this.Goblin.Instantiate<Goblin>();
				AddChild(goblinAppear);
				goblinAppear.Position = spawnPosition;
			}
			else if(goblins == true && randomType == 9)
			{
				Vector2 spawnPosition = new Vector2(xPos, yPos);
				Goblin goblinAppear = this.Goblin.Instantiate<Goblin>();
				AddChild(goblinAppear);
				goblinAppear.Position = spawnPosition;
			}
		} 
    }

	public override void _Process(double delta)
	{
	}
}

/*
 * Shows the exported areaOnetwo texture when a progress file holds exactly 1; the file is read
 * once on load and the flag is applied each frame.
 */
using Godot;
using System.IO;

public partial class ShowLevels : Control
{
	[Export]private TextureRect areaOnetwo;
	private bool shouldShowOneTwo = false;
	private string areaOneProgress = "playerData/AreaOneProgress.txt";
	
	public override void _Ready()
	{
		if (File.Exists(areaOneProgress))
		{
			var text = File.ReadAllText(areaOneProgress);
			int finalNumber = int.Parse(text);
			// Any other number, such as 0 or 2, leaves the flag false.
			if (finalNumber == 1)
			{
				shouldShowOneTwo = true;
			}
			
		}
		
		
	}

	public override void _Process(double delta)
	{
		if (shouldShowOneTwo)
		{
			areaOnetwo.Visible = true;
		}
	}
	
}

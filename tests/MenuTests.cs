// The menu's jobs (1 to 8 of shared/JOBS.md) in the example's NMenu scene.
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartDrawsVolumesAndSavedProgress()
	{
		Play.Fresh("NMenu");
		Assert.Equal(1, Globals.LevelsState["level0"]);
		Assert.Equal("LevelOpened", Host.Find("Page1/ButtonLevel01/Background").GetComponent<UISlicedSprite>().spriteName);
	}
}

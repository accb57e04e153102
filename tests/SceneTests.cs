using UnityEngine;
using Xunit;

// Every scene the scripts load is built by the example's builders and runs with no logged exception.
public class SceneTests : GameTest
{
	[Theory]
	[InlineData("00_Dalnenia_Title")]
	[InlineData("Title")]
	[InlineData("Prolouge")]
	[InlineData("Final_Ending")]
	[InlineData("Play_Loading")]
	[InlineData("MainPlay")]
	[InlineData("Lobby")]
	public void Each_scene_builds_and_runs(string scene)
	{
		// Saved first so the Lobby and MainPlay skip the first-play path; 12 seconds lets timed
		// start-up steps fire.
		Saved();
		Load(scene);
		Run(12);
		Assert.Empty(Engine.Errors);
		Assert.NotNull(Obj("Now_Data"));
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

public class HostTests
{
	[Fact]
	public void TheFirstSceneShowsTheSplashThenTheMainMenu()
	{
		Harness.ToMainMenu();

		Assert.Contains("GoogleIAB.init", Engine.log);
		Assert.Contains("There are 8 items available", Engine.log);
		Assert.Contains("Scene loaded: MainMenu", Engine.log);
		Assert.Null(Engine.Lookup("ParentMenuScene"));
		Assert.Equal(1, GameManager.Current.backID);
		Assert.True(Harness.Find<tk2dButton>("MainMenu/MenuSprites/MenuButtons/PlayButton").enabled);
		Assert.Empty(Harness.Exceptions());
	}
}

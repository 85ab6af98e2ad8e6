using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void StartsIntoTheMenu()
	{
		Harness.Start();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}
}

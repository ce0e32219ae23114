using UnityEngine;
using Xunit;

public class LoadingStoryMusicTests : GameTest
{
	[Fact]
	public void LoadingTextGrowsADotEveryHalfSecondAndWraps ()
	{
		Boot ();
		Run ("load Loading", "wait 1.6");
		Assert.Equal ("Loading...", Get<TextMesh> ("loadingTxt").text);
		Run ("wait 0.5");
		Assert.Equal ("Loading.", Get<TextMesh> ("loadingTxt").text);
	}
}

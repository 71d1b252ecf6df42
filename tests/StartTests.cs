/*
 * Checks startup in two tests. In the first, the splash scene gives way to the main menu within
 * 2.6 seconds, with music playing and the CoiGem object present. In the second, coins saved by one
 * CoiGemScript are read back by a newly added one.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashLoadsTheMainMenuWithMusicPlayingAndCoiGemKept()
    {
        Load("CS_Loading");
        Assert.Equal("CS_Loading", Engine.ActiveScene);
        RunSeconds(2.6f);
        Assert.Equal("CS_MainMenu", Engine.ActiveScene);
        Assert.NotNull(GameObject.Find("Main Camera").GetComponent<Menu>());
        Assert.True(Find<AudioSource>("Music").isPlaying);
        Assert.NotNull(Find<CoiGemScript>("CoiGem"));
    }

    [Fact]
    public void SavedCoinsAreReadBackByANewCoiGemScript()
    {
        Load("CS_Loading");
        RunSeconds(0.1f);
        Assert.True(File.Exists(Path.Combine(dataPath, ".[dufv6p^#9o=XZ=#%(_.dat")));
        Assert.True(File.Exists(Path.Combine(dataPath, ".[dufw6p^#9o=XZ=#%(_.dat")));
        var coiGem = Find<CoiGemScript>("CoiGem");
        coiGem.CoiFun = 250;
        coiGem.saveUserData();

        // A new component on a new object reads the saved file once the loop has run for a moment.
        var other = new GameObject("Other").AddComponent<CoiGemScript>();
        RunSeconds(0.1f);
        Assert.Equal(250, other.CoiFun);
    }
}

/*
 * Runs the sample script from the splash to a won level 1, then checks the complete panel and that
 * level 2 is saved as next.
 */
using UnityEngine;
using Xunit;
using static Harness;

public class StartTests
{
    [Fact]
    public void ReadmeSampleWinsLevelOne()
    {
        Load("Splash", false);
        Do(@"wait 3
             click MainMenu play
             wait 1
             click LevelSelection levelNoClick 1
             click LevelSelection select_Level
             wait 4
             click objectiveText skipObjectives
             look aim L1ship1
             click GamePlayManager firePlayerShipGunsDown
             wait 15");
        Assert.True(Obj("levelCompletePanel").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("levelno"));
    }
}

/*
 * Boots a fresh game, expects the logo after three simulated seconds, and seventeen seconds later
 * the main menu with the week popup, the FPS display and no logged error.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void TheGameBootsThroughLogoAndOpeningsToTheMainMenu()
    {
        GameRun.Start(seconds: 0);
        Engine.Run(3);
        Assert.Equal("Logo", GameRun.Screen());
        Engine.Run(17);
        string shown = GameRun.Do("show");
        Assert.Contains("screen: MainMenu", shown);
        Assert.Contains("popup: UI Popup Week", shown);
        Assert.Contains("gui: FPS", shown);
        Assert.Empty(Engine.Log.FindAll(line => line.StartsWith("Error")));
    }
}

using System.IO;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
    GameController gc;

    public RuleTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Host.LoadScene();
        gc = GameController.Instance;
    }

    [Fact]
    public void EmptiedSlotsStayAtZeroAndAreNotConsumedFurther()
    {
        gc.LootTheItem(ItemType.Stone);
        Assert.True(gc.ConsumeItem(ItemType.Stone));
        Assert.Equal(0, InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count);
        Assert.False(gc.ConsumeItem(ItemType.Stone));
        Assert.Equal(0, InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count);
        Assert.Equal(0, InventoryHotPanel.Instance.itemsDictionary[ItemType.Stone].count);
    }

    [Fact]
    public void StatsStayWithinZeroAndTheirMax()
    {
        gc.SetPause(false);
        gc.playerData.ChangeStats(50, -150, 0, 0, 0);
        Host.Frame();
        Assert.Equal(100, gc.playerData.healthCurrent);
        Assert.Equal(0, gc.playerData.energyCurrent);
        Assert.False(gc.ScreenLose.activeSelf);
    }
}

/*
 * Runs the loading scene from scene 0 and checks its percentage, its bar and the hand-over to the
 * main game.
 */
using System.Linq;
using DORVONIX;
using UnityEngine;
using Xunit;

public class LoadingTest : GameTest
{
    [Fact]
    public void Loading_counts_to_100_fills_the_bar_and_opens_the_game()
    {
        Engine.LoadScene(0);
        Wait(1);
        int midway = int.Parse(Text("LoadCanvas/LoadManage/num_txt").TrimEnd('%'));
        Assert.InRange(midway, 1, 99);
        float fill = Find("LoadCanvas/ProessBar/image").GetComponent<UnityEngine.UI.Image>().fillAmount;
        // The bar may trail the shown number by up to two points: a reading of 40% allows a fill
        // from 0.38 to 0.40.
        Assert.InRange(fill, (midway - 2) / 100f, midway / 100f);
        Wait(5);
        Assert.Null(Find("LoadCanvas"));
        Assert.NotNull(Find("Canvas/MainUI"));
        Assert.NotNull(Object.FindObjectOfType<NetWorkTime>());
        Assert.NotNull(Object.FindObjectOfType<DoorManage>());
    }
}

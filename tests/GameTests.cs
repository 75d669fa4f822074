/*
 * Tests drive the game through the same Program.Play lines as the console host and check the
 * fields of the single MainScript or Shop in Engine.objects and the keys in the prefs file. The
 * engine keeps its objects, timers and scene in static fields, so tests must run one at a time. A
 * "wait S" line runs ceil(S/0.01) frames and a press line runs exactly one frame. Setup itself
 * runs one frame, so Start has already run before a test's first line.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // With the file gone, PlayerPrefs reads an empty set and GetInt returns 0 for every key,
        // so each test begins as a first start.
        File.Delete(PlayerPrefs.path);
        // Setup queues the "Game" load and runs a frame that clears all objects and timers, so
        // nothing left by an earlier test survives.
        Program.Setup();
    }

    /// <summary>
    /// Single throws on zero or several matches, so each lookup also checks that the scene holds
    /// exactly one object of that type.
    /// </summary>
    static T Find<T>() => Engine.objects.OfType<T>().Single();
    /// <summary>
    /// Main is looked up on each use, so after a reload it refers to the new script and not the
    /// cleared one.
    /// </summary>
    static MainScript Main => Find<MainScript>();
    static float Z(SpriteObj sprite) => sprite.transform.position.z;

    static void Play(params string[] lines)
    {
        foreach (string line in lines) Program.Play(line);
    }

    /// <summary>Clicks until the stage is reached or the ending starts, as a player would.</summary>
    static void ClickTo(int lvl)
    {
        // The cap of 400 presses ends the loop if the stage is never reached; each Click costs one
        // frame, or 0.01 s.
        for (int i = 0; i < 400 && Main.lvl < lvl && !Main.hasended; i++) Play("Click");
    }

    static void BuyAndEquip(int id)
    {
        // Each "wait 0.01" is one frame, which applies the load that ChangeScene queued before the
        // next line runs.
        Play("ChangeScene Shop", "wait 0.01", "Cheat", "Select " + id, "Buy", "Equip", "ChangeScene Game", "wait 0.01");
    }

    [Fact]
    public void ClickRaisesCountsAndShowsTheClickedPoseFor0_1Seconds()
    {
        Play("wait 0.05", "Click", "Click");
        Assert.Equal(2, Main.count);
        Assert.Equal(2, Main.Cash);
        Assert.Equal(90.04f, Main.IQ, 3);
        Assert.Equal(-1, Z(Main.OneIneg));
        Assert.Equal(0, Z(Main.OneIpos));
        Assert.Equal(-1.5f, Z(Main.Arm2));
        // Five frames after the second click the clicked pose still shows; five more make ten
        // frames (Frames(0.1) = 10), and the pose has ended.
        Play("wait 0.05");
        Assert.Equal(-1.5f, Z(Main.Arm2));
        Play("wait 0.05");
        Assert.Equal(-1, Z(Main.OneIpos));
        Assert.Equal(0, Z(Main.OneIneg));
        Assert.Equal(-1.5f, Z(Main.Arm1));
        Assert.Equal(0, Z(Main.Arm2));
        Play("wait 1");
        Assert.Equal("2", Main.cps.text);
    }

    [Fact]
    public void CountDrainsEveryCountDurationAndTheReadoutsShowIt()
    {
        // Three clicks take three frames and the wait adds 47, so the next single frame is where
        // the second drop must happen.
        Play("Click", "Click", "Click", "wait 0.47");
        Assert.Equal(2, Main.count);
        Play("wait 0.01");
        Assert.Equal(1, Main.count);
        Play("wait 0.5", "wait 0.01");
        Assert.Equal(0, Main.count);
        Assert.Equal("0", Main.points.text);
        Assert.Equal("1", Main.lvltxt.text);
        Assert.Equal("2", Main.neededCPS.text);
        Assert.Equal("3", Main.cash.text);
        ClickTo(4);
        // Ten clicks take ten frames and the wait adds 30; the next 0.1 s must remove exactly one
        // count at this stage.
        Play(Enumerable.Repeat("Click", 10).Append("wait 0.3").ToArray());
        Assert.Equal("10", Main.neededCPS.text);
        int count = Main.count;
        Play("wait 0.1");
        Assert.Equal(count - 1, Main.count);
    }

    [Fact]
    public void StagesRiseAtNextLVLAndDropBackBelowIt()
    {
        ClickTo(1);
        Assert.Equal(100, Main.nextLVL);
        Assert.Equal("2", Main.lvltxt.text);
        Assert.Equal(-1, Z(Main.TwoIpos));
        Assert.Equal(0, Z(Main.OneIpos));
        // Steps one frame at a time, for at most one simulated second, until the stage falls back.
        for (int i = 0; i < 100 && Main.lvl == 1; i++) Play("wait 0.01");
        Assert.Equal(0, Main.lvl);
        Assert.Equal(50, Main.nextLVL);
        Assert.Equal(48, Main.count);
        Assert.Equal(-1, Z(Main.OneIpos));
        Assert.Equal(0, Z(Main.TwoIpos));
    }

    [Fact]
    public void TheEndingPlaysOnceToWhy()
    {
        ClickTo(6);
        Assert.True(Main.hasended);
        Assert.False(Main.Background.isPlaying);
        Assert.False(Main.btn.interactable);
        Assert.Equal(0, Main.IQ);
        int count = Main.count;
        // btn is off, so Press returns before calling the handler; the count can only stay put or
        // drain.
        Play("Click");
        Assert.True(Main.count <= count);
        Play("wait 5");
        Assert.Equal(-1, Z(Main.EndSprite1));
        Assert.Equal(0, Z(Main.MainBody));
        Play("wait 5");
        Assert.Equal(0, Z(Main.EndSprite1));
        Assert.Equal(-1, Z(Main.EndSprite));
        Assert.Equal("why", Main.txt.text);
        Assert.True(Main.EndMusic.isPlaying);
        Assert.Equal(5, Main.lvl);
        Assert.DoesNotContain(Main.SpritesPos.Concat(Main.SpritesNeg), s => Z(s) < 0);
        // End is not in Gates, so it runs even while btn is off.
        Play("End", "wait 5.5");
        Assert.Equal(0, Z(Main.EndSprite1));
        Assert.False(Main.Background.isPlaying);
    }

    [Fact]
    public void AFirstStartGrantsAndShowsDefault()
    {
        Assert.Equal(1, PlayerPrefs.GetInt("boughtDEFAULT"));
        Assert.Equal(1, PlayerPrefs.GetInt("hasDEFAULT"));
        Assert.Equal(-0.25f, Z(Main.SDefault));
        Assert.Equal(0, Z(Main.SGerman));
        Assert.Same(Main.Default, Main.Background.clip);
        Assert.True(Main.Background.isPlaying);
    }

    [Fact]
    public void CoinsAreReadBackByANewStartAndShownByTheShop()
    {
        Play("Click", "Click", "Click");
        // The prefs file is kept, so this start reads back the coins that the clicks saved.
        Program.Setup();
        Assert.Equal(3, Main.Cash);
        Play("ChangeScene Shop", "wait 0.01");
        Assert.Equal("3", Find<Shop>().cash.text);
    }

    [Fact]
    public void ResetWipesEverythingQuitsAndTheNextStartGrantsDefault()
    {
        BuyAndEquip(3);
        // Once Reset sets Application.quit, Run stops at its next loop check, so the wait ends
        // early.
        Play("Click", "Reset", "wait 1");
        Assert.True(Application.quit);
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("hasPlayed"));
        Assert.Equal(0, PlayerPrefs.GetInt("boughtAUSTRIAN"));
        Assert.Equal(0, PlayerPrefs.GetInt("hasAUSTRIAN"));
        Program.Setup();
        Assert.Equal(-0.25f, Z(Main.SDefault));
        Assert.Equal(0, Z(Main.SAustrian));
        Assert.Equal(0, PlayerPrefs.GetInt("boughtAUSTRIAN"));
    }

    [Fact]
    public void TheShopBuysWithCoinsAndEquipsOneSkinThatTheGameShows()
    {
        Play("ChangeScene Shop", "wait 0.01", "Select 0");
        Shop shop = Find<Shop>();
        Assert.False(shop.buybtn.interactable);
        Assert.True(shop.equipbtn.interactable);
        // With 0 coins Buy leaves AUSTRIAN unbought, and Equip leaves DEFAULT equipped.
        Play("Select 3", "Buy", "Equip");
        Assert.Equal(0, PlayerPrefs.GetInt("boughtAUSTRIAN"));
        Assert.Equal(1, PlayerPrefs.GetInt("hasDEFAULT"));
        Assert.True(shop.buybtn.interactable);
        Play("Cheat");
        Assert.Equal("2000", shop.cash.text);
        Play("Buy", "Equip");
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("boughtAUSTRIAN"));
        Assert.Equal(1, shop.SkinsList.Sum(s => PlayerPrefs.GetInt("has" + s)));
        Assert.Equal(1, PlayerPrefs.GetInt("hasAUSTRIAN"));
        Play("ChangeScene Game", "wait 0.01");
        Assert.Equal(-0.25f, Z(Main.SAustrian));
        Assert.Equal(0, Z(Main.SDefault));
        Assert.Same(Main.Austrian, Main.Background.clip);
    }

    [Fact]
    public void ChangeSceneShowsTheLoadingElementsAndLoadsOnTheNextFrame()
    {
        SceneScript loader = Find<SceneScript>();
        Assert.False(loader.txt.enabled || loader.img.enabled);
        // ChangeScene only queues the load, so until the next frame the Game scene and its loader
        // stay in place.
        Play("ChangeScene Shop");
        Assert.Equal("Game", SceneManager.scene);
        Assert.True(loader.txt.enabled && loader.txt2.enabled && loader.img.enabled);
        Assert.Contains("txt=Loading... txt2=", Program.Screen());
        Play("wait 0.01");
        Assert.Equal("Shop", SceneManager.scene);
        Play("ChangeScene Game");
        Assert.Equal("Shop", SceneManager.scene);
        Play("wait 0.01");
        Assert.Equal("Game", SceneManager.scene);
        Assert.Empty(Engine.objects.OfType<Shop>());
    }
}

/*
 * Exercises the more-games screen from start to finish. The constructor writes a game list and two
 * PNG headers into a fresh temp folder and points WWW_HOST at it. It also puts a LoadAssets on the
 * second of two inactive screens run by a UIScreensHandler. Each test opens that screen with
 * setScreen, advances time with EngineLoop.Run, then checks the component's fields and the console
 * log captured by SceneTest. Dispose deletes the folder after each test.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoreGamesTests : SceneTest, IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder, so tests never share the written files.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly UIScreensHandler handler;
    readonly LoadAssets more;

    public MoreGamesTests()
    {
        // The Android section holds games 1 and 2 and the IOS section holds game 3; the first test
        // expects exactly games 1 and 2 to be read.
        File.WriteAllText(Path.Combine(folder, "MoreGames.xml"),
            "<MoreGames><Android>" + Game(1) + Game(2) + "</Android><IOS>" + Game(3) + "</IOS></MoreGames>");
        // The thumbnail is 160 wide and the large image is 300 high; the first test reads these
        // exact sizes back from the loaded textures.
        File.WriteAllBytes(Path.Combine(folder, "thumb.png"), Png(160, 101));
        File.WriteAllBytes(Path.Combine(folder, "large.png"), Png(400, 300));
        // The failed-download test replaces this value after construction with a subfolder that
        // does not exist.
        Environment.SetEnvironmentVariable("WWW_HOST", "file://" + folder);

        var screens = Many("Screen", 2, false);
        more = screens[1].AddComponent<LoadAssets>();
        // There are three slots, one more than the games read; the failed-download test checks
        // that the length stays 3.
        more.URL = new string[3];
        more.Panel = Make("Panel").AddComponent<RectTransform>();
        more.ImagesParent = Make("Images").AddComponent<RectTransform>();
        more.GamesIcon = Many("Icon", 2);
        Array.ForEach(more.GamesIcon, icon => icon.AddComponent<Image>());
        more.Selecter = Many("Selecter", 2, false);
        more.LargeGame = Array.ConvertAll(Many("Large", 2), large => large.AddComponent<RawImage>());
        more.LoadingImage = Make("Loading", false);
        more.animImage = more.LoadingImage.AddComponent<Animator>();
        more.anim = Make("Anim").AddComponent<Animator>();
        more.anrdoid = Make("Android", false);
        more.GameTitleText = Make("Title").AddComponent<Text>();
        // The first test expects 550 as LargeGame[1]'s y right after the screen opens.
        more.Rect_Position = 550;
        more.Rect_Target_Position = 550;
        more.Rect_Move_Speed = 1000;
        handler = Make("Screens").AddComponent<UIScreensHandler>();
        handler.screens = screens;
    }

    public void Dispose() => Directory.Delete(folder, true);

    static string Game(int n) => $"<Game><PlayStoreLink>https://play.example/game{n}</PlayStoreLink>" +
        "<Thumb>https://games.example/thumb.png</Thumb><Large>https://games.example/large.png</Large>" +
        $"<Title>Game {n}</Title></Game>";

    // The PNG signature and header, all that a texture is sized from.
    static byte[] Png(int width, int height)
    {
        var png = new byte[24];
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(png, 0);
        // Width goes at byte 16 and height at byte 20, both big-endian, after the sixteen bytes
        // copied above.
        BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(16), width);
        BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(20), height);
        return png;
    }

    /// <summary>
    /// Returns a snapshot of which selecter markers are active, in index order.
    /// </summary>
    bool[] Selected() => Array.ConvertAll(more.Selecter, s => s.activeSelf);

    [Fact]
    public void OpeningTheScreenLoadsTheListAndImages()
    {
        handler.setScreen(1);
        Assert.True(more.LoadingImage.activeSelf);
        Assert.Equal(550, more.LargeGame[1].transform.localPosition.y);
        Assert.Equal(new Vector2(-120, 0), more.Panel.offsetMin);
        Assert.Equal(new Vector2(120, 0), more.Panel.offsetMax);

        // A 0.1 s run is enough for the list and both images to arrive from the file folder.
        EngineLoop.Run(0.1f);
        Assert.Equal(new[] { "Game 1", "Game 2" }, more.GameTitle);
        Assert.Equal(new[] { "https://play.example/game1", "https://play.example/game2" }, more.OpenURL);
        Assert.All(more.thumbUrl, url => Assert.Equal("https://games.example/thumb.png", url));
        Assert.All(more.URL, url => Assert.Equal("https://games.example/large.png", url));
        Assert.True(more.anrdoid.activeSelf);
        Assert.All(more.GamesIcon, icon => Assert.Equal(160, icon.GetComponent<Image>().sprite.texture.width));
        Assert.All(more.LargeGame, large => Assert.Equal(300, large.texture.height));

        // At 4.9 s the In flag is still off; by 6.2 s it is on and the loading image is hidden; by
        // 8.3 s animImage is disabled.
        EngineLoop.Run(4.8f);
        Assert.False(more.anim.GetBool("In"));
        EngineLoop.Run(1.3f);
        Assert.True(more.anim.GetBool("In"));
        Assert.False(more.LoadingImage.activeSelf);
        Assert.True(more.animImage.enabled);
        EngineLoop.Run(2.1f);
        Assert.False(more.animImage.enabled);

        // Reopened, the panel fits the two games read, not widened on top of the first time.
        handler.setScreen(0);
        handler.setScreen(1);
        Assert.Equal(new Vector2(-80, 0), more.Panel.offsetMin);
        Assert.Equal(new Vector2(80, 0), more.Panel.offsetMax);
    }

    [Fact]
    public void FailedDownloadLogsTheErrorAndFillsNothing()
    {
        // Because the folder is missing, the read fails, so nothing is parsed and no sprite is
        // assigned.
        Environment.SetEnvironmentVariable("WWW_HOST", "file://" + folder + "/missing");
        handler.setScreen(1);
        EngineLoop.Run(0.1f);
        Assert.Contains("ERROR: ", log.ToString());
        Assert.Null(more.GameTitle);
        Assert.Equal(3, more.URL.Length);
        Assert.False(more.anrdoid.activeSelf);
        Assert.All(more.GamesIcon, icon => Assert.Null(icon.GetComponent<Image>().sprite));
    }

    [Fact]
    public void ChoosingAGameLiftsTheColumnMarksItAndOpensIt()
    {
        handler.setScreen(1);
        EngineLoop.Run(0.1f);
        // The string "2" picks the second game: only the second selecter lights up and the title
        // shows Game 2.
        more.OnClicked("2");
        // The lift is under way at 0.4 s and finished by 0.9 s, leaving ImagesParent at y 570.
        EngineLoop.Run(0.3f);
        Assert.True(more.IsLiftPanel);
        EngineLoop.Run(0.5f);
        Assert.False(more.IsLiftPanel);
        Assert.Equal(570, more.ImagesParent.localPosition.y);
        Assert.Equal(new[] { false, true }, Selected());
        Assert.Equal("Game 2", more.GameTitleText.text);

        more.OpenSelectedUrl();
        // Opening a link shows up only as an "OpenURL" line at the end of the captured log.
        Assert.EndsWith("OpenURL https://play.example/game2" + Environment.NewLine, log.ToString());
        // Unlike OnClicked, this call takes a zero-based index, so 0 opens game 1.
        more.OnFeatureClick(0);
        Assert.EndsWith("OpenURL https://play.example/game1" + Environment.NewLine, log.ToString());
    }

    [Fact]
    public void CloseCancelsThePendingLoadingStepsAndShowsTheMenu()
    {
        handler.setScreen(1);
        // The app closes after 1 s, then runs 9 s more, past every timed step the first test saw.
        // The loading image, animImage and the In flag stay as they were, so none of those steps
        // fired.
        EngineLoop.Run(1);
        more.CloseApp();
        EngineLoop.Run(9);
        Assert.True(handler.screens[0].activeSelf);
        Assert.False(handler.screens[1].activeSelf);
        Assert.True(more.LoadingImage.activeSelf);
        Assert.True(more.animImage.enabled);
        Assert.False(more.anim.GetBool("In"));
    }
}

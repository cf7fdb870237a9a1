/*
 * Drives the tutorial slider and the screen switcher through their public methods on scenes built
 * by hand. The tests check panels, arrows, bullets, saved PlayerPrefs, the active scene and the
 * URLs that were logged. Tutorial and Screens build each test's scene from scratch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest
{
    InstructionSlider Tutorial()
    {
        var slider = Make("Tutorial").AddComponent<InstructionSlider>();
        slider.Arrow = Many("Arrow", 4);
        slider.Panel = Many("Panel", 4);
        slider.Bullit = Many("Bullit", 4);
        slider.anim = Make("Swipe").AddComponent<Animator>();
        slider.txt = Make("Text").AddComponent<Text>();
        // The field is set while the object is inactive and the object is only activated
        // afterwards, so the value is in place when the component turns on.
        var numbers = Make("Numbers", false);
        numbers.AddComponent<SceneNumberHandler>().sceneNumber = 2;
        numbers.SetActive(true);
        return slider;
    }

    [Fact]
    public void ThirdNextFinishesTheTutorialAndLoadsTheScene()
    {
        var slider = Tutorial();
        // Two steps leave count at 2: panel 2 is shown and its bullet hidden.
        slider.NextAnim();
        slider.NextAnim();
        Assert.True(slider.Panel[2].activeSelf);
        Assert.False(slider.Bullit[2].activeSelf);
        Assert.Equal(2, slider.count);

        // The third step finishes the tutorial: count wraps to 0, InstructionDone is saved as 1,
        // scene 2 loads and the text reads Done.
        slider.NextAnim();
        Assert.True(slider.Panel[3].activeSelf);
        Assert.All(slider.Arrow, arrow => Assert.False(arrow.activeSelf));
        Assert.Equal(0, slider.count);
        Assert.Equal(1, PlayerPrefs.GetInt("InstructionDone", 0));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Done", slider.txt.text);
        Assert.True(slider.anim.GetBool("LeftSwipe"));
    }

    [Fact]
    public void PrevAfterNextReshowsTheFirstPanel()
    {
        var slider = Tutorial();
        // Panel 0 is hidden by hand first, so its return after PrevAnim shows that PrevAnim itself
        // reshows it.
        slider.Panel[0].SetActive(false);
        slider.NextAnim();
        Assert.False(slider.Bullit[1].activeSelf);

        slider.PrevAnim();
        Assert.True(slider.Panel[0].activeSelf);
        Assert.True(slider.Arrow[0].activeSelf);
        Assert.True(slider.Bullit[1].activeSelf);
        Assert.Equal(0, slider.count);
        // Stepping back does not finish the tutorial, so the saved flag stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("InstructionDone", 0));
    }

    UIScreensHandler Screens(out GameController controller)
    {
        var screens = Many("Screen", 3, false);
        screens[2].AddComponent<RateUsScreen>();
        controller = Make("GameController").AddComponent<GameController>();
        // Starts at 5 so the drop to 0 can only come from opening the rate screen.
        controller.rateUsLimitCount = 5;
        var handler = Make("Screens").AddComponent<UIScreensHandler>();
        handler.screens = screens;
        return handler;
    }

    [Fact]
    public void SetScreenShowsOnlyThatScreenAndStartsIt()
    {
        var handler = Screens(out var controller);
        handler.setScreen(0);
        handler.setScreen(2);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(handler.screens, s => s.activeSelf));
        Assert.Equal(0, controller.rateUsLimitCount);
    }

    [Fact]
    public void RateCountsEachPressAndNoGoesBackToTheMenu()
    {
        var handler = Screens(out var controller);
        handler.setScreen(2);
        var rateUs = handler.screens[2].GetComponent<RateUsScreen>();
        rateUs.RateUsPressed();
        rateUs.RateUsPressed();
        Assert.Equal(2, PlayerPrefs.GetInt("ratedCount", 0));
        // Splitting the log on the store link gives one more piece than the number of times it
        // appears, so two presses log it twice.
        Assert.Equal(2, log.ToString().Split("OpenURL https://play.google.com/store/apps/details?id=com.example.app").Length - 1);

        rateUs.NoPressed();
        // Pressing No leaves the limit at -1 and brings back screen 0.
        Assert.Equal(-1, controller.rateUsLimitCount);
        Assert.True(handler.screens[0].activeSelf);
        Assert.False(handler.screens[2].activeSelf);
    }
}

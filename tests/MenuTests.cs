/*
 * Drives the title menu through clicks and frames: the options box, music and sound toggles that
 * persist across a relaunch, two folders whose buttons appear one after another, and the credits
 * with their auto-scroll, drag and close paths. Each test starts from Play.Title. It checks both
 * the visible objects and the flags on MenuBar.Instance and UserManager.Shared.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    static bool Active(string name)
    {
        // Uses Host.Named because GameObject.Find returns only active objects, and these checks
        // must also see hidden ones.
        return Host.Named(name).activeSelf;
    }

    // The menu folder, then the option box in it, as from the title.
    static void OpenOptions()
    {
        Play.Click("MenuButton");
        // The option button can only be found once the menu folder has revealed it, so the test
        // waits for it before clicking.
        Assert.True(Play.Until(() => GameObject.Find("OptionButton") != null, 0.5f));
        Host.Frame(Play.Frame);
        Play.Click("OptionButton");
    }

    [Fact]
    public void OptionButtonOpensTheBoxAndTheBackButtonClosesIt()
    {
        Play.Title();
        OpenOptions();
        Animator box = Play.Get<Animator>("Option");
        Assert.True(Active("Option") && MenuBar.Instance.isOption && UserManager.Shared.isOption);
        Assert.True(box.GetCurrentAnimatorStateInfo(0).IsName("InBoxOpen"));
        // While the options are open, the Start button's target is -600. Closing them puts it back
        // at -65.8.
        Assert.Equal(-600f, Play.Get<MenuTapped>("Start").toMove);
        Host.Run(0.2f, Play.Frame);
        // After 0.2 s the opening animation must be past its midpoint, with the animator still
        // enabled.
        Assert.True(box.enabled && box.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f);

        Play.Click("OptionBackButton");
        Assert.False(Active("Option"));
        Assert.False(MenuBar.Instance.isOption || UserManager.Shared.isOption);
        Assert.Equal(-65.8f, Play.Get<MenuTapped>("Start").toMove);
        Play.NoExceptions();
    }

    [Fact]
    public void MusicAndSoundButtonsToggleTheVolumesAndAreSavedForTheNextLaunch()
    {
        Play.Title();
        OpenOptions();
        SoundManager sound = SoundManager.Shared;
        Play.Click("MusicButton");
        Play.Click("SoundButton");
        // With both switched off, both sources are at volume 0 and both Off markers are shown.
        Assert.True(sound.BGM_Source.volume == 0f && sound.SFX_Source.volume == 0f);
        Assert.True(Active("MusicOff") && Active("SoundOff"));
        Assert.False(GameDataManager.Shared.isEnableBGM());

        Play.Click("SoundButton");
        Assert.True(sound.SFX_Source.volume == 1f && !Active("SoundOff") && GameDataManager.Shared.isEnableSFX());

        // The relaunch keeps the save, so the reloaded title must bring back music off and sound
        // on.
        Play.Relaunch();
        Host.LoadScene("TestScene");
        Host.Run(0.2f, Play.Frame);
        Assert.True(SoundManager.Shared.BGM_Source.volume == 0f && SoundManager.Shared.SFX_Source.volume == 1f);
        Assert.True(Active("MusicOff") && !Active("SoundOff"));
        Play.NoExceptions();
    }

    [Fact]
    public void MenuFolderRevealsItsButtonsOneByOneAndHidesThemOnTheNextClick()
    {
        Play.Title();
        GameObject[] buttons = Play.Get<MenuMenuButtons>("MenuButtons").Buttons;
        Play.Click("MenuButton");
        // Reveal timing is: none by 0.05 s, the first by 0.15 s, the second by 0.25 s, and all by
        // 0.55 s. So each button appears roughly a tenth of a second after the one before it.
        Host.Run(0.05f, Play.Frame);
        Assert.False(buttons[0].activeSelf);
        Host.Run(0.1f, Play.Frame);
        Assert.True(buttons[0].activeSelf);
        Assert.False(buttons[1].activeSelf);
        Host.Run(0.1f, Play.Frame);
        Assert.True(buttons[1].activeSelf);
        Assert.False(buttons[2].activeSelf);
        Host.Run(0.3f, Play.Frame);
        Assert.All(buttons, b => Assert.True(b.activeSelf));

        // Clicking the second button opens its panel and gives that button the On sprite. The next
        // menu click must close the panel along with the buttons.
        Play.Click("GooglePlayButton");
        Assert.True(Active("GPGS"));
        Assert.Equal("UI_BTN_BG_On", buttons[1].GetComponent<UIButton>().normalSprite);

        Play.Click("MenuButton");
        Assert.All(buttons, b => Assert.False(b.activeSelf));
        Assert.False(Active("GPGS"));
        Host.Frame(Play.Frame);

        // Reopening the folder puts the button back on its plain sprite.
        Play.Click("MenuButton");
        Host.Run(0.25f, Play.Frame);
        Assert.Equal("UI_BTN_BG", buttons[1].GetComponent<UIButton>().normalSprite);
        Play.NoExceptions();
    }

    [Fact]
    public void EveryplayFolderRevealsRecCameraAndStreamAndHidesThem()
    {
        Play.Title();
        GameObject[] buttons = Play.Get<MenuEveryPlayButtons>("EveryPlayButtons").Buttons;
        Play.Click("EveryPlayButton");
        // This folder reveals its buttons more slowly: only the first by 0.15 s, and the others by
        // 0.75 s.
        Host.Run(0.15f, Play.Frame);
        Assert.True(buttons[0].activeSelf && !buttons[1].activeSelf);
        Host.Run(0.6f, Play.Frame);
        Assert.True(buttons[1].activeSelf && buttons[2].activeSelf);
        Play.Click("StreamButton");
        Assert.Contains("Log: Everyplay.Show", Play.Log);

        Play.Click("EveryPlayButton");
        Host.Frame(Play.Frame);
        Assert.All(buttons, b => Assert.False(b.activeSelf));
        Play.NoExceptions();
    }

    [Fact]
    public void CreditsOpenBlockTheOtherButtonsScrollDragAndClose()
    {
        Play.Title();
        OpenOptions();
        Play.Click("CreditButton");
        Assert.True(Active("CreditCamera") && UserManager.Shared.CreditState);
        Assert.Equal("E_BGM_CREDIT", SoundManager.Shared.BGM_Source.clip.name);
        // While the credits are open, the options back button does nothing and the options stay
        // open.
        Play.Click("OptionBackButton");
        Assert.True(Active("Option") && MenuBar.Instance.isOption);

        RectTransform contents = Play.Get<MenuCredit>("CreditCamera").contents;
        float before = contents.anchoredPosition.y;
        Host.Run(0.5f, Play.Frame);
        // The auto-scroll raises the contents by 30 × 0.8 over half a second.
        Assert.Equal(before + 30 * 0.8f, contents.anchoredPosition.y, 2);

        GameObject credit = GameObject.Find("CreditCamera");
        void Drag(string message, float y)
        {
            Host.MouseTo(new Vector3(0f, y, 0f));
            credit.SendMessage(message);
            Host.Frame(Play.Frame);
        }
        // Each Drag moves the mouse, sends the message and runs one frame. Moving from 100 to 400
        // adds 300 on top of 32 × 0.8 of scroll, which includes the two drag frames.
        Drag("MouseDown", 100f);
        Drag("MouseDrag", 400f);
        Assert.Equal(before + 32 * 0.8f + 300f, contents.anchoredPosition.y, 2);
        // Dragging far past one end wraps the contents to -1900, and dragging back past the other
        // end wraps them to 1900. Each time, 0.8 of scroll is added on top.
        Drag("MouseDrag", 4400f);
        Host.Frame(Play.Frame);
        Assert.Equal(-1900f + 0.8f, contents.anchoredPosition.y, 2);
        Drag("MouseDrag", 3000f);
        Host.Frame(Play.Frame);
        Assert.Equal(1900.8f, contents.anchoredPosition.y, 2);

        GameObject.Find("CreditClose").SendMessage("CloseCredit");
        Assert.False(Active("CreditCamera") || UserManager.Shared.CreditState);
        Assert.Equal("E_BGM_MAINTITLE", SoundManager.Shared.BGM_Source.clip.name);

        // Reopening the credits starts from -1900 again, and 0.1 s later the contents have risen 7
        // × 0.8.
        Play.Click("CreditButton");
        Host.Run(0.1f, Play.Frame);
        Assert.Equal(-1900f + 7 * 0.8f, contents.anchoredPosition.y, 2);
        // Escape closes only the credits and leaves the options open.
        Host.Key(KeyCode.Escape);
        Host.Frame(Play.Frame);
        Assert.False(Active("CreditCamera") || UserManager.Shared.CreditState);
        Assert.True(MenuBar.Instance.isOption);
        Play.NoExceptions();
    }
}

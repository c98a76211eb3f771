/*
 * Checks the menu's WelcomeController in the scene that Scenes.Menu builds. Each test seeds
 * PlayerPrefs, plays one frame so Start runs, then calls the button handlers. It reads back the
 * labels, sprites, panels and saved values, plus what the engine recorded: one-shots, the loaded
 * scene, quitting and the opened URL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's scene and PlayerPrefs are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with empty PlayerPrefs,
    /// which Host.Reset leaves alone.
    /// </summary>
    public MenuTests()
    {
        PlayerPrefs.DeleteAll();
    }

    private static WelcomeController Start()
    {
        WelcomeController p_Welcome = Scenes.Menu();
        Host.Frame(0.02f);
        return p_Welcome;
    }

    /// <summary>
    /// The stage number is the label's text before the space, so "3 ENERGY" is checked against
    /// m_StageFig[2]. The first p_Medals medal images must show the active sprite and the rest the
    /// inactive one.
    /// </summary>
    private static void AssertStage(WelcomeController p_Welcome, string p_Name, bool p_Locked, int p_Medals)
    {
        Assert.Equal(p_Name, p_Welcome.m_labelStage.text);
        Assert.Equal(p_Welcome.m_StageFig[int.Parse(p_Name.Split(' ')[0]) - 1], p_Welcome.m_ImageStage.sprite);
        Assert.Equal(p_Locked, p_Welcome.m_ImageLocked.gameObject.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i < p_Medals ? p_Welcome.m_MedalActive : p_Welcome.m_MedalInactive, p_Welcome.m_ImageMedal[i].sprite);
        }
    }

    /// <summary>
    /// Level 3 with Mission 2 shows stage 3 locked with the two medals saved under Medal3, and no
    /// button sound plays at start.
    /// </summary>
    [Fact]
    public void Start_ShowsTheSavedStageSilently()
    {
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("Mission", 2);
        PlayerPrefs.SetInt("Medal3", 2);
        WelcomeController p_Welcome = Start();
        AssertStage(p_Welcome, "3 ENERGY", true, 2);
        Assert.Empty(p_Welcome.m_SoundSettings.m_MusicAudio.m_OneShots);
    }

    /// <summary>
    /// Level 15 is shown as stage 10, and Mission 12 leaves it unlocked.
    /// </summary>
    [Fact]
    public void Start_TakesASavedLevelOverTenAsTen()
    {
        PlayerPrefs.SetInt("Level", 15);
        PlayerPrefs.SetInt("Mission", 12);
        AssertStage(Start(), "10 NUCLEAR", false, 0);
    }

    /// <summary>
    /// With no Mission saved, only stage 1 shows unlocked. Stepping back from 1 wraps to 10 and
    /// stepping forward from 10 wraps to 1.
    /// </summary>
    [Fact]
    public void Move_FollowsTheStageAndWraps()
    {
        PlayerPrefs.SetInt("Medal2", 1);
        WelcomeController p_Welcome = Start();
        p_Welcome.Move_Click(1);
        AssertStage(p_Welcome, "2 CITY", true, 1);
        Assert.Equal(p_Welcome.m_SoundSettings.m_ButtonPress, Assert.Single(p_Welcome.m_SoundSettings.m_MusicAudio.m_OneShots).clip);
        p_Welcome.Move_Click(-1);
        AssertStage(p_Welcome, "1 ISLAND", false, 0);
        p_Welcome.Move_Click(-1);
        AssertStage(p_Welcome, "10 NUCLEAR", true, 0);
        p_Welcome.Move_Click(1);
        AssertStage(p_Welcome, "1 ISLAND", false, 0);
    }

    [Fact]
    public void Play_LoadsAnUnlockedStageAndAlertsOnALockedOne()
    {
        PlayerPrefs.SetInt("Mission", 2);
        WelcomeController p_Welcome = Start();
        p_Welcome.Move_Click(1);
        p_Welcome.Play_Click();
        Assert.Equal(2, PlayerPrefs.GetInt("Level", 0));
        Assert.Equal("GuideGame", SceneManager.m_Loaded);

        // Cleared so the Null check below proves the locked stage loaded no scene.
        SceneManager.m_Loaded = null;
        p_Welcome.Move_Click(1);
        p_Welcome.Play_Click();
        Assert.True(p_Welcome.m_PanelAlert.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Level", 0));
        Assert.Null(SceneManager.m_Loaded);
    }

    [Fact]
    public void Settings_ShowCancelAndAcceptTheSavedLevels()
    {
        PlayerPrefs.SetFloat("Master", 0.6f);
        PlayerPrefs.SetFloat("Music", 0.8f);
        PlayerPrefs.SetFloat("SFX", 0.4f);
        WelcomeController p_Welcome = Start();
        AudioSource p_Music = p_Welcome.m_SoundSettings.m_MusicAudio;
        // The music volume starts at the saved Master value, 0.6.
        Assert.Equal(0.6f, p_Music.volume);

        p_Welcome.Settings_Click();
        Assert.True(p_Welcome.m_PanelSettings.activeSelf);
        Assert.Equal(new[] { 0.6f, 0.8f, 0.4f }, new[] { p_Welcome.m_SliderMaster.value, p_Welcome.m_SliderMusic.value, p_Welcome.m_SliderSFX.value });
        p_Welcome.m_SliderMusic.value = 0.1f;
        p_Welcome.CancelSettings();
        Assert.False(p_Welcome.m_PanelSettings.activeSelf);
        // Cancelling leaves the saved value as it was before the slider moved.
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("Music", 1));

        p_Welcome.Settings_Click();
        p_Welcome.m_SliderMaster.value = 0.9f;
        p_Welcome.m_SliderMusic.value = 0.5f;
        p_Welcome.m_SliderSFX.value = 0.3f;
        p_Welcome.AcceptSettings();
        Assert.False(p_Welcome.m_PanelSettings.activeSelf);
        Assert.Equal(new[] { 0.9f, 0.5f, 0.3f }, new[] { PlayerPrefs.GetFloat("Master", 1), PlayerPrefs.GetFloat("Music", 1), PlayerPrefs.GetFloat("SFX", 1) });
        Assert.Equal(0.5f, p_Music.volume);
    }

    [Fact]
    public void CloseEscapeAndRate_QuitAndOpenTheStore()
    {
        WelcomeController p_Welcome = Start();
        p_Welcome.Close_Click();
        Assert.True(Application.m_Quit);

        // Cleared so the next checks see only what the frames do; a frame with no key pressed
        // leaves it false.
        Application.m_Quit = false;
        Host.Frame(0.02f);
        Assert.False(Application.m_Quit);
        // A press counts on the next frame, so one more frame is played before quitting is
        // checked.
        Input.Press(KeyCode.Escape);
        Host.Frame(0.02f);
        Assert.True(Application.m_Quit);

        p_Welcome.Rate();
        Assert.Equal("https://apps.example/app/sample-game/id0000000000", Application.m_OpenedURL);
    }
}

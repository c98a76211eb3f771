/*
 * Runs the title screen: a stage picker that cycles through stage pictures and names, a settings
 * panel that feeds SoundSettings, and quit and rate buttons. Start reads the unlocked count
 * ("Mission") and the last played level ("Level") from PlayerPrefs, caps both at 10, and shows the
 * last played stage. Move_Click steps the selection, shows the lock image for stages not yet
 * unlocked and lights one medal image per saved medal. Play_Click saves the chosen level and loads
 * the GuideGame scene, or shows the alert panel for a locked stage.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class WelcomeController : MonoBehaviour
{
    public GameObject m_PanelSettings;

    public Sprite[] m_StageFig;
    public Image m_ImageStage;
    public Image m_ImageLocked;
    private int m_StageIndex;

    /// <summary>
    /// Read with the same index as m_StageFig, so it needs at least as many entries as there are
    /// pictures.
    /// </summary>
    private string[] m_StageName = { "1 ISLAND", "2 CITY", "3 ENERGY", "4 SNOW", "5 SPACE", "6 JUNGLE", "7 HANGAR", "8 SKYFALL", "9 ROYALTY", "10 NUCLEAR" };
    
    public Slider m_SliderMusic;
    public Slider m_SliderSFX;
    public Slider m_SliderMaster;

    public LevelController m_LevelController;
    public SoundSettings m_SoundSettings;

    public Text m_labelStage;

    /// <summary>
    /// Number of unlocked stages: a 0-based stage index is playable only while it is below this.
    /// </summary>
    private int m_UnlockLevel;
    private int m_PlayLevel;

    // Huy chương
    private int m_StageMedal;
    public Image[] m_ImageMedal;
    public Sprite m_MedalActive;
    public Sprite m_MedalInactive;

    // Use this for initialization
    void Start () {
        m_UnlockLevel = PlayerPrefs.GetInt("Mission", 1);
        if(m_UnlockLevel > 10)
        {
            m_UnlockLevel = 10;
        }

        m_PlayLevel = PlayerPrefs.GetInt("Level", 1);
        if (m_PlayLevel > 10)
        {
            m_PlayLevel = 10;
        }

        // The index starts at 0, so a move of PlayLevel - 1 selects the last played stage; for
        // example, level 3 selects index 2. m_IsStarted is still false here, so no click sound
        // plays.
        Move_Click(m_PlayLevel - 1);

        // Hiển thị huy chương
        m_StageMedal = PlayerPrefs.GetInt("Medal" + m_PlayLevel.ToString(), 0);
        if(m_StageMedal > 0)
        {
            for(int i = 0; i < m_StageMedal; i++)
            {
                m_ImageMedal[i].sprite = m_MedalActive;
            }
        }

        m_IsStarted = true;
    }

    public void Settings_Click()
    {
        m_SoundSettings.PlayBtnClick();

        // Sliders load from the saved values, so cancelling leaves PlayerPrefs untouched.
        m_SliderMaster.value = PlayerPrefs.GetFloat("Master", 1.0f);
        m_SliderMusic.value = PlayerPrefs.GetFloat("Music", 1.0f);
        m_SliderSFX.value = PlayerPrefs.GetFloat("SFX", 1.0f);
        m_PanelSettings.SetActive(true);
    }

    public void CancelSettings()
    {
        m_SoundSettings.PlayBtnClick();
        m_PanelSettings.SetActive(false);
    }

    public void AcceptSettings()
    {
        m_SoundSettings.PlayBtnClick();
        // Music and SFX are saved before Master, whose call rereads the saved music level to set
        // the menu volume.
        m_SoundSettings.Music(m_SliderMusic.value);
        m_SoundSettings.SFX(m_SliderSFX.value);
        m_SoundSettings.Master(m_SliderMaster.value);
        m_PanelSettings.SetActive(false);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void Close_Click()
    {
        m_SoundSettings.PlayBtnClick();
        Application.Quit();
    }

    public void Rate()
    {
        m_SoundSettings.PlayBtnClick();
        Application.OpenURL("https://apps.example/app/sample-game/id0000000000");
    }

    public void Play_Click()
    {
        m_SoundSettings.PlayBtnClick();
        // Compares a 0-based index with a count; for example, an unlock count of 3 allows indices
        // 0 to 2.
        if (m_StageIndex >= m_UnlockLevel)
        {
            m_PanelAlert.SetActive(true);
            return;
        }
        
        m_PlayLevel = m_StageIndex + 1;
        PlayerPrefs.SetInt("Level", m_PlayLevel);
        
        SceneManager.LoadScene("GuideGame");
    }

    private bool m_IsStarted;
    public void Move_Click(int p_MoveIndex)
    {
        if(m_IsStarted)
        {
            m_SoundSettings.PlayBtnClick();
        }

        // Wraps the index: any value past the last picture becomes 0, and -1 becomes the last
        // index, which covers steps of +1 and -1.
        m_StageIndex += p_MoveIndex;

        if (m_StageFig.Length <= m_StageIndex)
        {
            m_StageIndex = 0;
        }
        else if (m_StageIndex == -1)
        {
            m_StageIndex = m_StageFig.Length - 1;
        }

        m_ImageStage.sprite = m_StageFig[m_StageIndex];
        m_labelStage.text = m_StageName[m_StageIndex];

        if (m_StageIndex < m_UnlockLevel)
        {
            m_ImageLocked.gameObject.SetActive(false);
        }
        else
        {
            m_ImageLocked.gameObject.SetActive(true);
        }

        // Hiển thị huy chương
        for (int i = 0; i < 3; i++)
        {
            // Resets all three medal images before lighting the saved count, so the previous
            // stage's medals do not remain.
            m_ImageMedal[i].sprite = m_MedalInactive;
        }
        
        // Medal keys are 1-based; for example, index 0 reads "Medal1".
        m_StageMedal = PlayerPrefs.GetInt("Medal" + (m_StageIndex + 1).ToString(), 0);
        if (m_StageMedal > 0)
        {
            for (int i = 0; i < m_StageMedal; i++)
            {
                m_ImageMedal[i].sprite = m_MedalActive;
            }
        }
    }

    public GameObject m_PanelAlert;
}

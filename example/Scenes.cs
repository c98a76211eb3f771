/*
 * Builds the menu scene and the hangar stage by hand, as their scene files lay them out, and hands
 * back the objects a caller drives. Each builder begins with Host.Reset, so only one scene is live
 * at a time. None of them plays a frame, so no Start has run when a builder returns. Child places
 * objects relative to a parent and Trigger makes free-standing trigger areas. Fill uses reflection
 * to set a component's public fields, either to inactive prefab objects or to named clips.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects of the hangar stage that a caller plays and reads.
/// </summary>
public class Stage
{
    public GameController m_GameController;
    public Hangar.CameraController m_CameraController;
    public SoundController m_SoundController;
    public PictureController m_PictureController;
    public TrashController m_TrashController;
    public AutoLiftController m_AutoLift;
    public StageCleanController m_StageClean;
    public StageSwitchController m_StageSwitch;
    public TimerController m_TimerController;
    public RotateAnimation m_RotateAnimation;
    public RotateZAnimation m_RotateZAnimation;
    public SliderController m_SliderController;
    public VoyayerController m_VoyayerController;
}

/// <summary>
/// Builds each scene as its scene file would: objects, components, parents and inspector values,
/// with blank placeholders for sprites and clips. No frame is played.
/// </summary>
public static class Scenes
{
    public static WelcomeController Menu()
    {
        // Clears the objects, input, loaded scene, quit flag and opened URL, but not PlayerPrefs,
        // so saved values survive from one scene to the next.
        Host.Reset();
        GameObject p_Sound = new GameObject("SoundSettings");
        SoundSettings p_SoundSettings = p_Sound.AddComponent<SoundSettings>();
        p_SoundSettings.m_MusicAudio = p_Sound.AddComponent<AudioSource>();
        p_SoundSettings.m_ButtonPress = new AudioClip { name = "ButtonPress" };
        // The music is already playing when the menu's Start runs.
        p_SoundSettings.m_MusicAudio.Play();

        GameObject p_Canvas = new GameObject("Canvas");
        WelcomeController p_Welcome = p_Canvas.AddComponent<WelcomeController>();
        p_Welcome.m_SoundSettings = p_SoundSettings;
        p_Welcome.m_LevelController = new GameObject("LevelController").AddComponent<LevelController>();
        // Index i holds the sprite named Stage i+1, so stage 3 shows m_StageFig[2].
        p_Welcome.m_StageFig = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            p_Welcome.m_StageFig[i] = new Sprite { name = "Stage" + (i + 1) };
        }
        p_Welcome.m_ImageStage = Child(p_Canvas, "ImageStage", 0, 0).AddComponent<Image>();
        p_Welcome.m_ImageLocked = Child(p_Canvas, "ImageLocked", 0, 0).AddComponent<Image>();
        p_Welcome.m_labelStage = Child(p_Canvas, "LabelStage", 0, 0).AddComponent<Text>();

        p_Welcome.m_MedalActive = new Sprite { name = "MedalActive" };
        p_Welcome.m_MedalInactive = new Sprite { name = "MedalInactive" };
        p_Welcome.m_ImageMedal = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            p_Welcome.m_ImageMedal[i] = Child(p_Canvas, "Medal" + i, 0, 0).AddComponent<Image>();
            p_Welcome.m_ImageMedal[i].sprite = p_Welcome.m_MedalInactive;
        }

        p_Welcome.m_PanelSettings = Child(p_Canvas, "PanelSettings", 0, 0);
        p_Welcome.m_SliderMusic = Child(p_Welcome.m_PanelSettings, "SliderMusic", 0, 0).AddComponent<Slider>();
        p_Welcome.m_SliderSFX = Child(p_Welcome.m_PanelSettings, "SliderSFX", 0, 0).AddComponent<Slider>();
        p_Welcome.m_SliderMaster = Child(p_Welcome.m_PanelSettings, "SliderMaster", 0, 0).AddComponent<Slider>();
        // Hidden as in the scene. Its sliders are its children, so they are inactive in the
        // hierarchy too and GameObject.Find skips them.
        p_Welcome.m_PanelSettings.SetActive(false);
        p_Welcome.m_PanelAlert = Child(p_Canvas, "PanelAlert", 0, 0);
        p_Welcome.m_PanelAlert.SetActive(false);
        return p_Welcome;
    }

    public static Stage HangarStage()
    {
        Host.Reset();
        Stage p_Stage = new Stage();
        p_Stage.m_GameController = new GameObject("GameController").AddComponent<GameController>();

        // The walls stand at the view's top left and bottom right.
        GameObject p_Camera = new GameObject("Main Camera");
        p_Camera.AddComponent<Camera>();
        p_Camera.transform.position = new Vector3(0, 0, -10);
        Child(p_Camera, "LeftWall", -10, 5);
        Child(p_Camera, "RightWall", 10, -5);

        GameObject p_Hangar = new GameObject("Hangar");
        Hangar.CameraController p_CameraController = p_Hangar.AddComponent<Hangar.CameraController>();
        p_CameraController.m_GameController = p_Stage.m_GameController;
        p_CameraController.m_HangarBack = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Stacked 10 units apart, at y 0, 10 and 20, under the Hangar at the origin.
            p_CameraController.m_HangarBack[i] = Child(p_Hangar, "HangarBack" + i, 0, i * 10).transform;
        }
        // A child of the camera, so it sits at (9, -5, -10) and follows the camera when that
        // moves.
        p_CameraController.m_BottomRight = Child(p_Camera, "BottomRight", 9, -5).transform;
        p_CameraController.m_Lane1 = Child(p_Hangar, "Lane1", 0, -5).transform;
        GameObject p_Lift = Child(p_Hangar, "Lift", 0, -4);
        // The body lets MovePosition calls on the lift take effect at the physics step.
        p_Lift.AddComponent<Rigidbody2D>();
        p_CameraController.m_Lift = p_Lift.transform;
        p_CameraController.m_LiftSpeed = 2;
        p_CameraController.m_CameraSpeed = 3;
        p_Stage.m_CameraController = p_CameraController;

        GameObject p_Sound = new GameObject("Sound");
        // Each public AudioClip field gets a blank clip named after the field without its first
        // two characters. Those are the names Program prints.
        SoundController p_SoundController = Fill(p_Sound.AddComponent<SoundController>(), p_Name => new AudioClip { name = p_Name });
        p_SoundController.m_MainAudio = p_Sound.AddComponent<AudioSource>();
        // Both sources sit on one object, so GetComponent<AudioSource> there returns m_MainAudio,
        // the one added first.
        p_SoundController.m_MusicAudio = p_Sound.AddComponent<AudioSource>();
        p_SoundController.m_MusicAudio.clip = new AudioClip { name = "StageTheme" };
        p_SoundController.m_MusicAudio.Play();
        p_Stage.m_SoundController = p_SoundController;

        // Prefabs are not in the scene, so they stay inactive.
        p_Stage.m_PictureController = Fill(new GameObject("Picture").AddComponent<PictureController>(), Prefab);
        p_Stage.m_PictureController.m_SoundController = p_SoundController;

        GameObject p_Trash = new GameObject("Trash");
        p_Stage.m_TrashController = p_Trash.AddComponent<TrashController>();
        // One child inside the walls' x range of -10 to 10 and one outside it, at x 2 and x 12.
        Child(p_Trash, "Bullet", 2, 1);
        Child(p_Trash, "StrayBullet", 12, 1);

        // Triggers are unparented objects at world positions: the auto lift one unit above the
        // lift at y -4, the clean area left of the wall at x -10, and the switch at y 40.
        p_Stage.m_AutoLift = Trigger<AutoLiftController>("AutoLift", 0, -3);
        p_Stage.m_StageClean = Trigger<StageCleanController>("StageClean", -20, 0);
        p_Stage.m_StageSwitch = Trigger<StageSwitchController>("StageSwitch", 0, 40);
        // Only the switch is handed the game controller.
        p_Stage.m_StageSwitch.m_GameController = p_Stage.m_GameController;

        GameObject p_Label = new GameObject("TimerLabel");
        p_Stage.m_TimerController = p_Label.AddComponent<TimerController>();
        p_Stage.m_TimerController.timerLabel = p_Label.AddComponent<Text>();

        p_Stage.m_RotateAnimation = new GameObject("Fan").AddComponent<RotateAnimation>();
        p_Stage.m_RotateAnimation.m_Speed = 2;

        GameObject p_Crane = new GameObject("Crane");
        p_Stage.m_RotateZAnimation = p_Crane.AddComponent<RotateZAnimation>();
        p_Stage.m_RotateZAnimation.m_Speed = 1;
        p_Stage.m_RotateZAnimation.m_Arm = Child(p_Crane, "Arm", 1, 2).transform;
        // The hand is not a child of the crane and stays at the origin.
        p_Stage.m_RotateZAnimation.m_Hand = new GameObject("Hand").transform;

        GameObject p_Slider = new GameObject("Slider");
        p_Stage.m_SliderController = p_Slider.AddComponent<SliderController>();
        p_Stage.m_SliderController.m_Speed = 2;
        p_Stage.m_SliderController.m_Left = Child(p_Slider, "Left", -3, 0).transform;
        p_Stage.m_SliderController.m_Right = Child(p_Slider, "Right", 3, 0).transform;
        p_Stage.m_SliderController.m_Slider = Child(p_Slider, "Platform", 0, 0).transform;
        // Gives the platform a body, so its MovePosition calls apply at the physics step. A direct
        // position set drops a pending move.
        p_Stage.m_SliderController.m_Slider.gameObject.AddComponent<Rigidbody2D>();

        GameObject p_Voyayer = new GameObject("Voyayer");
        p_Stage.m_VoyayerController = p_Voyayer.AddComponent<VoyayerController>();
        p_Stage.m_VoyayerController.m_LoopSpeed = 1;
        p_Stage.m_VoyayerController.m_MotorSpeed = 2;
        p_Stage.m_VoyayerController.m_Lands = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // All three lands start at the same spot, eight units below the Voyayer at the origin.
            GameObject p_Land = Child(p_Voyayer, "Land" + i, 0, -8);
            // Each land is 4 units wide and 1 high, taken from these bounds rather than from a
            // sprite.
            p_Land.AddComponent<Renderer>().bounds = new Bounds { size = new Vector3(4, 1) };
            p_Land.AddComponent<Rigidbody2D>();
            p_Stage.m_VoyayerController.m_Lands[i] = p_Land;
        }
        // Two wheels at x -1 and 1, one unit above the lands.
        p_Stage.m_VoyayerController.m_Motors = new[] { Child(p_Voyayer, "Wheel0", -1, -7).transform, Child(p_Voyayer, "Wheel1", 1, -7).transform };
        return p_Stage;
    }

    /// <summary>
    /// An object that enters a trigger, as the physics would hand it in.
    /// </summary>
    public static BoxCollider2D Body(string p_Name)
    {
        // The new object joins the scene, so GameObject.Find sees it by name until it is
        // destroyed.
        return new GameObject(p_Name).AddComponent<BoxCollider2D>();
    }

    private static GameObject Child(GameObject p_Parent, string p_Name, float p_X, float p_Y)
    {
        GameObject p_Child = new GameObject(p_Name);
        p_Child.transform.SetParent(p_Parent.transform);
        // The offset is taken from the parent's world position: Child(p_Hangar, "Lift", 0, -4)
        // with the Hangar at the origin gives (0, -4, 0).
        p_Child.transform.position = p_Parent.transform.position + new Vector3(p_X, p_Y);
        return p_Child;
    }

    private static T Trigger<T>(string p_Name, float p_X, float p_Y) where T : MonoBehaviour, new()
    {
        GameObject p_Trigger = new GameObject(p_Name);
        // Not parented, so this is a world position.
        p_Trigger.transform.position = new Vector3(p_X, p_Y);
        p_Trigger.AddComponent<BoxCollider2D>();
        return p_Trigger.AddComponent<T>();
    }

    /// <summary>
    /// An inactive object is skipped by Frame and GameObject.Find. Instantiate copies only its name
    /// and makes an active clone named with (Clone) appended, which is how Program finds the
    /// spawned copies.
    /// </summary>
    private static GameObject Prefab(string p_Name)
    {
        GameObject p_Prefab = new GameObject(p_Name);
        p_Prefab.SetActive(false);
        return p_Prefab;
    }

    /// <summary>
    /// Sets each public field of type T to a placeholder named after the field.
    /// </summary>
    private static C Fill<C, T>(C p_Component, Func<string, T> p_Make)
    {
        // GetFields with no flags returns public fields only. The type must match exactly, so
        // arrays or subclasses of T are left alone.
        foreach (FieldInfo p_Field in typeof(C).GetFields())
        {
            if (p_Field.FieldType == typeof(T))
            {
                // Substring(2) drops the first two characters, taken to be a prefix such as m_, so
                // the value is named after the rest of the field name.
                p_Field.SetValue(p_Component, p_Make(p_Field.Name.Substring(2)));
            }
        }
        return p_Component;
    }
}

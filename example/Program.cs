/*
 * Plays the menu and then the hangar stage without Unity and prints what each step leaves behind.
 * Each scene builder resets the host first, so the menu's objects are gone once the stage is
 * built. PlayerPrefs is not cleared by that reset, so it still holds the level the menu saved.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the menu and the hangar stage and plays their frames.
/// </summary>
public static class Program
{
    /// <summary>
    /// Equal to the host's fixed physics step, so each frame runs exactly one FixedUpdate and
    /// applies pending MovePosition calls once.
    /// </summary>
    private const float C_STEP = 0.02f;

    public static void Main()
    {
        WelcomeController p_Welcome = Scenes.Menu();
        // The builders play no frame; this one runs each behaviour's Start before the label is
        // read.
        Host.Frame(C_STEP);
        Console.WriteLine("Menu: " + p_Welcome.m_labelStage.text + ", locked " + p_Welcome.m_ImageLocked.gameObject.activeSelf);
        p_Welcome.Move_Click(1);
        Console.WriteLine("Next: " + p_Welcome.m_labelStage.text + ", locked " + p_Welcome.m_ImageLocked.gameObject.activeSelf);
        p_Welcome.Move_Click(-1);
        p_Welcome.Play_Click();
        Console.WriteLine("Level saved: " + PlayerPrefs.GetInt("Level", 0));

        Stage p_Stage = Scenes.HangarStage();
        p_Stage.m_GameController.gameState = 2;
        // 150 frames of 0.02 s make 3 s, and printing on every 50th frame gives readings at 1.0,
        // 2.0 and 3.0 s.
        for (int i = 1; i <= 150; i++)
        {
            Host.Frame(C_STEP);
            if (i % 50 == 0)
            {
                Console.WriteLine("t " + (i * C_STEP).ToString("0.0") + " s: lift " + p_Stage.m_CameraController.m_Lift.position.y.ToString("0.00") + ", camera " + Camera.main.transform.position.y.ToString("0.00"));
            }
        }
        Console.WriteLine("Timer: " + p_Stage.m_TimerController.timerLabel.text);

        p_Stage.m_PictureController.SpawnExpl(new Vector2(1, 2));
        p_Stage.m_PictureController.SpawnDead(new Vector2(3, 4));
        p_Stage.m_SoundController.LevelUp();
        foreach (var p_Shot in p_Stage.m_SoundController.m_MainAudio.m_OneShots)
        {
            Console.WriteLine("Effect sound: " + p_Shot.clip.name + " at " + p_Shot.scale);
        }
        Console.WriteLine("Music one-shot: " + p_Stage.m_SoundController.m_MusicAudio.m_OneShots[0].clip.name + ", theme playing " + p_Stage.m_SoundController.m_MusicAudio.isPlaying);
        Console.WriteLine("Spawned: " + (GameObject.Find("Exploison(Clone)") != null) + ", " + (GameObject.Find("Blood(Clone)") != null));

        BoxCollider2D p_Rocket = Scenes.Body("Rocket");
        // Physics does not fire triggers here, so entering one is sent by hand together with the
        // entering collider.
        p_Stage.m_AutoLift.gameObject.SendMessage("OnTriggerEnter2D", p_Rocket);
        Console.WriteLine("Rocket collider enabled: " + p_Rocket.enabled);
        p_Stage.m_StageClean.gameObject.SendMessage("OnTriggerEnter2D", Scenes.Body("Enemy"));
        Console.WriteLine("Enemy left: " + (GameObject.Find("Enemy") != null));
        p_Stage.m_StageSwitch.gameObject.SendMessage("OnTriggerEnter2D", p_Rocket);
        Console.WriteLine("Stage state: " + p_Stage.m_GameController.m_StageState + " at y " + p_Stage.m_GameController.m_StageTrash.y + ", rocket left: " + (GameObject.Find("Rocket") != null));
        Console.WriteLine("Trash children left: " + p_Stage.m_TrashController.transform.childCount);
        Console.WriteLine("Slider x " + p_Stage.m_SliderController.m_Slider.position.x.ToString("0.00") + ", fan angle " + p_Stage.m_RotateAnimation.transform.rotation.eulerAngles.z.ToString("0.0"));

        // Per GameController, 2 turns into 3 on the next physics step. The lift height is taken
        // after that frame, and the frame after it shows whether the lift still moves.
        p_Stage.m_GameController.m_BossState = 2;
        Host.Frame(C_STEP);
        float p_LiftY = p_Stage.m_CameraController.m_Lift.position.y;
        Host.Frame(C_STEP);
        Console.WriteLine("Boss state " + p_Stage.m_GameController.m_BossState + ", lift stopped: " + (p_LiftY == p_Stage.m_CameraController.m_Lift.position.y));
    }
}

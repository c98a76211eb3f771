/*
 * xUnit tests that build the hangar stage with Scenes.HangarStage, advance it through Host.Frame
 * in fixed steps, and check its sound levels, one-shot clips, spawns, triggers, lift and camera
 * motion, tile recycling, trash bounds, timer label and animations. Frames runs a number of steps,
 * and TurnInAFrame measures one frame's rotation. Stored volumes live in PlayerPrefs, so the
 * constructor clears them before each test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
    /// <summary>
    /// Default step in seconds; expected values such as 2 * 60 * C_STEP scale with it.
    /// </summary>
    private const float C_STEP = 0.02f;

    public StageTests()
    {
        // xUnit builds a new instance for each test, so this clears the volumes a previous test
        // stored.
        PlayerPrefs.DeleteAll();
    }

    private static void Frames(int p_Count, float p_Step = C_STEP)
    {
        for (int i = 0; i < p_Count; i++)
        {
            Host.Frame(p_Step);
        }
    }

    // The turn over one frame, within -180..180.
    private static float TurnInAFrame(Func<float> p_Angle)
    {
        float p_Before = p_Angle();
        Frames(1);
        // The + 540 keeps the operand positive, since C# % keeps the dividend's sign. From 350 to
        // 10: (-340 + 540) % 360 - 180 = 20. From 10 to 350: (340 + 540) % 360 - 180 = -20.
        return ((p_Angle() - p_Before) % 360 + 540) % 360 - 180;
    }

    [Fact]
    public void SoundLevels_AreCappedByMaster()
    {
        SoundController p_Sound = null;
        PlayerPrefs.SetFloat("Master", 0.5f);
        // One pair sits on each side of the 0.5 master, so each channel is checked both under and
        // over the cap. The stage is rebuilt each pass so it reads the new prefs.
        foreach (var (p_Music, p_SFX) in new[] { (0.8f, 0.3f), (0.3f, 0.8f) })
        {
            PlayerPrefs.SetFloat("Music", p_Music);
            PlayerPrefs.SetFloat("SFX", p_SFX);
            p_Sound = Scenes.HangarStage().m_SoundController;
            Host.Frame(C_STEP);
            // For the first pair this expects music capped to 0.5 and SFX kept at 0.3.
            Assert.Equal((Math.Min(p_Music, 0.5f), Math.Min(p_SFX, 0.5f)), (p_Sound.m_MusicAudio.volume, p_Sound.m_MainAudio.volume));
        }

        // p_Sound is the second stage, with music 0.3 and SFX 0.8; a master of 0.2 caps both.
        p_Sound.Master(0.2f);
        Assert.Equal((0.2f, 0.2f), (p_Sound.m_MusicAudio.volume, p_Sound.m_MainAudio.volume));
        p_Sound.Music(0.9f);
        p_Sound.SFX(0.1f);
        Assert.Equal((0.2f, 0.2f), (p_Sound.m_MusicAudio.volume, p_Sound.m_MainAudio.volume));
        // The music level is stored even though the master still caps the source.
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Music", 1));
        p_Sound.Master(1);
        // Raising the master lifts the cap, so each source takes its last set level.
        Assert.Equal((0.9f, 0.1f), (p_Sound.m_MusicAudio.volume, p_Sound.m_MainAudio.volume));
    }

    [Fact]
    public void MusicAndEffects_PlayTheRightClipOnTheRightSource()
    {
        // The life clip's one-shot scale is expected to equal this stored SFX level.
        PlayerPrefs.SetFloat("SFX", 0.3f);
        SoundController p_Sound = Scenes.HangarStage().m_SoundController;
        AudioSource p_Music = p_Sound.m_MusicAudio;
        AudioClip p_Theme = p_Music.clip;
        Host.Frame(C_STEP);

        // GameOver stops the music source, and both clips are recorded on that source at scale 1.
        p_Sound.GameOver();
        Assert.False(p_Music.isPlaying);
        p_Sound.LevelUp();
        Assert.Equal(new[] { (p_Sound.m_GameOver, 1f), (p_Sound.m_LevelUp, 1f) }, p_Music.m_OneShots);

        // The boss clip replaces the theme and plays, and BossDead restores the theme clip saved
        // above.
        p_Sound.BossAttack();
        Assert.True(p_Music.isPlaying);
        Assert.Equal(p_Sound.m_BossAttack, p_Music.clip);
        p_Sound.PauseTheme();
        Assert.False(p_Music.isPlaying);
        p_Sound.UnPauseTheme();
        Assert.True(p_Music.isPlaying);
        p_Sound.BossDead();
        Assert.Equal(p_Theme, p_Music.clip);

        p_Sound.PlayFireMType();
        p_Sound.AddLife();
        // The HeliExpl one-shot from the earlier calls comes ahead of these two.
        Assert.Equal(new[] { (p_Sound.m_HeliExpl, 1f), (p_Sound.m_FireMType, 0.5f), (p_Sound.m_PlayerLife, 0.3f) }, p_Sound.m_MainAudio.m_OneShots);
    }

    [Fact]
    public void Spawn_ClonesThePrefabAtThePointWithItsSound()
    {
        Stage p_Stage = Scenes.HangarStage();
        p_Stage.m_PictureController.SpawnExpl(new Vector2(2, 3));
        p_Stage.m_PictureController.SpawnDead(new Vector2(4, 5));
        // The clone names are used as they stand.
        Transform p_Expl = GameObject.Find("Exploison(Clone)").transform;
        Assert.Equal((2f, 3f, Quaternion.identity), (p_Expl.position.x, p_Expl.position.y, p_Expl.rotation));
        Assert.Equal(4f, GameObject.Find("Blood(Clone)").transform.position.x);
        // Each spawn plays its own sound on the main source, at 0.25 and 0.5.
        Assert.Equal(new[] { (p_Stage.m_SoundController.m_EnemyExpl, 0.25f), (p_Stage.m_SoundController.m_EnemyDead, 0.5f) }, p_Stage.m_SoundController.m_MainAudio.m_OneShots);
    }

    [Fact]
    public void Hangar_LiftRisesCameraFollowsAndBossStopsIt()
    {
        Stage p_Stage = Scenes.HangarStage();
        Transform p_Lift = p_Stage.m_CameraController.m_Lift;
        Frames(10);
        // The game state is not 2 yet, so after ten frames the lift is still at -4 and the camera
        // at 0.
        Assert.Equal((-4f, 0f), (p_Lift.position.y, Camera.main.transform.position.y));

        p_Stage.m_GameController.gameState = 2;
        // Two frames to each physics step, which moves the lift to the last frame's target: the
        // lift still rises 2 a second, and the camera rises with it, held at its target.
        Frames(50, C_STEP / 2);
        // Fifty frames of 0.01 s at 2 units a second would give a rise of 1.0. The one-frame lag
        // of 0.02 leaves 0.98, and the camera stays 4 above the lift.
        Assert.Equal(-3.02f, p_Lift.position.y, 4);
        Assert.Equal(0.98f, Camera.main.transform.position.y, 4);

        // Within two frames, boss state 2 is advanced to 3 and the lift settles at -3.
        p_Stage.m_GameController.m_BossState = 2;
        Frames(2);
        Assert.Equal(3, p_Stage.m_GameController.m_BossState);
        Assert.Equal(-3f, p_Lift.position.y, 4);
    }

    [Fact]
    public void Hangar_MovesTheLowestTileAboveTheHighestOnceBelowTheMarker()
    {
        Stage p_Stage = Scenes.HangarStage();
        p_Stage.m_GameController.gameState = 2;
        // Over 150 frames (3 s), only the first tile has moved, up to 30 above the tiles at 10 and
        // 20.
        Frames(150);
        Assert.Equal(new[] { 30f, 10f, 20f }, p_Stage.m_CameraController.m_HangarBack.Select(p_Back => p_Back.position.y));
    }

    [Fact]
    public void Triggers_ActOnTheBodyThatEnters()
    {
        Stage p_Stage = Scenes.HangarStage();
        BoxCollider2D p_Body = Scenes.Body("Body");
        // SendMessage calls the handler directly, with no physics. The auto lift disables the
        // body's collider but keeps its object.
        p_Stage.m_AutoLift.gameObject.SendMessage("OnTriggerEnter2D", p_Body);
        Assert.False(p_Body.enabled);
        Assert.NotNull(GameObject.Find("Body"));

        p_Stage.m_StageClean.gameObject.SendMessage("OnTriggerEnter2D", p_Body);
        Assert.Null(GameObject.Find("Body"));

        // The stage switch removes the rocket, sets the stage state and records its own position
        // as m_StageTrash.
        p_Stage.m_StageSwitch.gameObject.SendMessage("OnTriggerEnter2D", Scenes.Body("Rocket"));
        Assert.Null(GameObject.Find("Rocket"));
        Assert.True(p_Stage.m_GameController.m_StageState);
        Assert.Equal(p_Stage.m_StageSwitch.transform.position, p_Stage.m_GameController.m_StageTrash);
    }

    [Fact]
    public void Trash_DestroysChildrenPastEachBound()
    {
        Stage p_Stage = Scenes.HangarStage();
        Transform p_Trash = p_Stage.m_TrashController.transform;
        // The walls stand at x -10 and 10 and y 5 and -5, with a margin of 0.4.
        foreach (var (p_Name, p_X, p_Y) in new[] { ("Inside", 10.3f, -5.3f), ("Left", -10.5f, 0f), ("Right", 10.5f, 0f), ("Top", 0f, 5.5f), ("Bottom", 0f, -5.5f) })
        {
            GameObject p_Child = new GameObject(p_Name);
            p_Child.transform.position = new Vector3(p_X, p_Y);
            p_Child.transform.SetParent(p_Trash);
        }
        Frames(1);
        // Bullet is a child the stage already has under the trash.
        Assert.Equal(new[] { "Bullet", "Inside" }, Enumerable.Range(0, p_Trash.childCount).Select(i => p_Trash.GetChild(i).gameObject.name));
    }

    [Fact]
    public void Timer_ReadsMinutesSecondsAndFraction()
    {
        Stage p_Stage = Scenes.HangarStage();
        // 301 frames of 0.25 s come to 75.25 s: one minute, 15 seconds, and a fraction shown as
        // 025.
        Frames(301, 0.25f);
        Assert.Equal("01 : 15 : 025", p_Stage.m_TimerController.timerLabel.text);
    }

    [Fact]
    public void Rotate_TurnsAboutZByItsSpeedInItsDirectionWhileEnabled()
    {
        RotateAnimation p_Fan = Scenes.HangarStage().m_RotateAnimation;
        Func<float> p_Angle = () => p_Fan.transform.rotation.eulerAngles.z;
        Frames(1);
        // A first frame runs before measuring. The default turns -2.4 degrees a frame, which is
        // 120 degrees a second.
        Assert.Equal(-2 * 60 * C_STEP, TurnInAFrame(p_Angle), 3);
        p_Fan.m_Direct = -1;
        Assert.Equal(2 * 60 * C_STEP, TurnInAFrame(p_Angle), 3);

        p_Fan.m_Speed = 100;
        foreach (int p_Direct in new[] { 1, -1 })
        {
            p_Fan.m_Direct = p_Direct;
            Frames(10, 0.1f);
            // The private angle is read by reflection, and after ten 0.1 s frames at speed 100 it
            // must stay within one turn in either direction.
            Assert.InRange((float)typeof(RotateAnimation).GetField("m_Angle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(p_Fan), -360, 360);
        }

        p_Fan.m_Enable = false;
        // Once disabled, the fan does not turn at all.
        Assert.Equal(0, TurnInAFrame(p_Angle));
    }

    [Fact]
    public void RotateZ_TurnsAboutXAndPinsTheHandToTheArm()
    {
        RotateZAnimation p_Crane = Scenes.HangarStage().m_RotateZAnimation;
        Frames(1);
        // The crane turns -1.2 degrees a frame about x, and the hand sits exactly at the arm.
        Assert.Equal(-60 * C_STEP, TurnInAFrame(() => p_Crane.transform.rotation.eulerAngles.x), 3);
        Assert.Equal(p_Crane.m_Arm.position, p_Crane.m_Hand.position);

        // On a fresh stage with no hand, the rotation stays at identity.
        p_Crane = Scenes.HangarStage().m_RotateZAnimation;
        p_Crane.m_Hand = null;
        Frames(2);
        Assert.Equal(Quaternion.identity, p_Crane.transform.rotation);
    }

    [Fact]
    public void Slider_MovesTowardTheRightAndReversesAtEachMarker()
    {
        Transform p_Platform = Scenes.HangarStage().m_SliderController.m_Slider;
        Frames(1);
        // The slider moves right at 2 units a second, so it is at 0.04 after one frame.
        Assert.Equal(2 * C_STEP, p_Platform.position.x, 4);

        float p_Min = 0;
        float p_Max = 0;
        // 400 frames (8 s) reach both markers, and each extreme must land within 0.1 of ±3.
        for (int i = 0; i < 400; i++)
        {
            Frames(1);
            p_Min = Math.Min(p_Min, p_Platform.position.x);
            p_Max = Math.Max(p_Max, p_Platform.position.x);
        }
        Assert.InRange(p_Max, 2.9f, 3);
        Assert.InRange(p_Min, -3, -2.9f);
    }

    [Fact]
    public void Land_ScrollsTogetherWrapsTheLeadingPieceAndTurnsTheWheels()
    {
        // Each pass rebuilds stages until the random direction matches the direction under test.
        foreach (int p_Direct in new[] { -1, 1 })
        {
            VoyayerController p_Voyayer;
            float[] p_Before;
            // The direction is drawn at random in Start.
            do
            {
                p_Voyayer = Scenes.HangarStage().m_VoyayerController;
                Frames(1);
                p_Before = p_Voyayer.m_Lands.Select(p_Land => p_Land.transform.position.x).ToArray();
                Frames(1);
            }
            while (Math.Sign(p_Voyayer.m_Lands[0].transform.position.x - p_Before[0]) != p_Direct);

            for (int i = 0; i < 3; i++)
            {
                // All three pieces move one unit a second, 0.02 a frame, together.
                Assert.Equal(p_Before[i] + p_Direct * C_STEP, p_Voyayer.m_Lands[i].transform.position.x, 4);
            }

            // The second motor turns against the direction of travel at 2.4 degrees a frame.
            Assert.Equal(-p_Direct * 2 * 60 * C_STEP, TurnInAFrame(() => p_Voyayer.m_Motors[1].rotation.eulerAngles.z), 3);

            // The piece at the front in the direction of travel ends up at the back.
            GameObject p_Leading = p_Voyayer.m_Lands[(p_Direct == 1) ? 2 : 0];
            Frames(250);
            // After 5 s the former leading piece is the rearmost, holding the least position along
            // the travel direction.
            Assert.Equal(p_Voyayer.m_Lands.Min(p_Land => p_Direct * p_Land.transform.position.x), p_Direct * p_Leading.transform.position.x);
        }
    }
}

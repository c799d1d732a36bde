/*
 * Plays the game scene through the test host and checks its rules from the outside: saved toggles,
 * movement and aiming, bullets, waves, monsters, pickups, death and revive, upgrades, pause, score
 * display, shake, tank marks and scene changes. Each test seeds PlayerPrefs before the scene
 * starts, then drives it with Run commands and reads state back through Find, Get, Count and the
 * shared MainVar. The helpers build on each other: NextMonster waits for a spawn, ShootMonster
 * lands one bullet on it, and ClearWave repeats both until the wave number changes. ShotsIn
 * measures firing through the score, which the tests read as ten points per shot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    static MainVar MainVar { get { return Scenes.MainVar; } }

    /// <summary>
    /// The scene needs one frame after loading before the tests touch it, so its objects have set
    /// themselves up from the saved values.
    /// </summary>
    static void StartGame()
    {
        Scenes.Start("Game");
        Run("frames 1");
    }

    // Runs frames until a monster stands under Spawner.
    static GameObject NextMonster()
    {
        // The 1000-frame cap only stops the loop; if nothing spawns by then, GetChild(0) throws
        // and the test fails there.
        for (int i = 0; i < 1000 && Find("Spawner").transform.childCount == 0; i++)
        {
            Run("frames 1");
        }
        return Find("Spawner").transform.GetChild(0).gameObject;
    }

    // A shot bullet meets the first monster.
    static void ShootMonster()
    {
        // Each call spawns a fresh bullet of tank 0 and runs one frame after the hit, so three
        // calls make three separate hits on a monster.
        Object.Instantiate(MainVar.TankList[0].Bullet);
        Run("hit Bullet0(Clone) Monster(Clone)", "frames 1");
    }

    static void Pickup(Bonus.Type type)
    {
        // Indexes the monster prefab's Bonus array by the enum value, so the order of Bonus.Type
        // must match the order of that array.
        Object.Instantiate(Scenes.Monster.GetComponent<BasicChase>().Bonus[(int)type]);
        Run("hit " + type + "(Clone) Tank", "frames 1");
        // Every pickup must be used up on touching the tank.
        Assert.Equal(0, Count(type + "(Clone)"));
    }

    // Kills every monster of the wave as it comes, never seeing more than MonsterMax at once.
    static int ClearWave()
    {
        Spawner spawner = Get<Spawner>("Spawner");
        int wave = spawner.Wave, killed = 0;
        // Each pass either shoots one monster or waits one frame, so the return value counts shots
        // fired during the wave. It equals the kills only when a single bullet kills, as
        // WavesSpawnOutsideTheViewAndGrow ensures by setting life to 1.
        for (int i = 0; i < 3000 && spawner.Wave == wave; i++)
        {
            Assert.True(spawner.transform.childCount <= MainVar.MonsterMax);
            if (spawner.transform.childCount > 0)
            {
                ShootMonster();
                killed++;
            }
            else
            {
                Run("frames 1");
            }
        }
        return killed;
    }

    static int ShotsIn(int frames)
    {
        int score = MainVar.Score;
        Run("frames " + frames);
        // Turns the score gained into shots, e.g. a score going from 20 to 40 over the frames
        // gives 2.
        return (MainVar.Score - score) / 10;
    }

    [Fact]
    public void TogglesTakeTheirSavedValuesAndSaveTheirsEachFrame()
    {
        // A saved -1 means off and 1 means on, as the asserts below read back.
        PlayerPrefs.SetInt("AutoShoot", -1);
        PlayerPrefs.SetInt("Laser", 1);
        PlayerPrefs.SetInt("Music", -1);
        PlayerPrefs.SetInt("Sound", -1);
        StartGame();
        Assert.False(Get<Toggle>("AutoShoot").isOn);
        Assert.True(Get<Toggle>("Laser").isOn);
        Assert.False(Get<Toggle>("Music").isOn);
        Assert.False(Get<Toggle>("Sound").isOn);
        // With AutoShoot off and no aiming, the tank never fires.
        Assert.Equal(0, ShotsIn(60));

        // Toggling each switch must write its new value to PlayerPrefs within one frame.
        Run("toggle Laser", "toggle Sound", "toggle AutoShoot", "frames 1");
        Assert.Equal(-1, PlayerPrefs.GetInt("Laser"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("AutoShoot"));
        Assert.True(ShotsIn(60) > 0);
    }

    [Fact]
    public void ChosenTankGivesItsAnimatorsAndBullets()
    {
        PlayerPrefs.SetInt("Selected", 2);
        StartGame();
        // The saved index 2 picks the animator controllers and the bullet prefab that carry the
        // number 2.
        Assert.Equal("TankBase2", Get<Animator>("Tank").runtimeAnimatorController.name);
        Assert.Equal("TankGun2", Get<Animator>("Gun").runtimeAnimatorController.name);
        // Forty frames are enough for exactly one shot, and it must use the chosen tank's bullet.
        Run("frames 40");
        Assert.Equal(1, Count("Bullet2(Clone)"));
        Assert.Equal(0, Count("Bullet0(Clone)"));
    }

    [Fact]
    public void MoveStickMovesTheCameraAndTurnsTheTank()
    {
        StartGame();
        // The second touch pulls the stick 100 pixels to the right, which should give a velocity
        // of 20 along x. A move of 10 after 30 frames at that velocity matches half a second of
        // travel.
        Run("touch \"Joystick Move\" 300 300", "touch \"Joystick Move\" 400 300", "frames 30");
        Assert.Equal(20f, Get<Rigidbody2D>("Main Camera").velocity.x, 3);
        Assert.Equal(10f, Find("Main Camera").transform.position.x, 1);
        Assert.True(Find("Tank").transform.up.x > 0.99f);

        // Inside the dead zone the body stops.
        Run("touch \"Joystick Move\" 305 300", "frames 1");
        Assert.Equal(0f, Get<Rigidbody2D>("Main Camera").velocity.x);
    }

    /// <summary>
    /// Aiming 100 pixels straight down must turn the gun and its bullets down, with auto-fire on by
    /// default.
    /// </summary>
    [Fact]
    public void GunFiresAlongItsAimFromTheMuzzle()
    {
        StartGame();
        Run("touch \"Joystick Aim\" 1200 500", "touch \"Joystick Aim\" 1200 400");
        Assert.Equal(1, ShotsIn(40));
        Assert.True(Find("Gun").transform.up.y < -0.99f);
        GameObject bullet = Find("Bullet0(Clone)");
        Assert.True(bullet.transform.up.y < -0.99f);
        Assert.Equal(-50f, bullet.GetComponent<Rigidbody2D>().velocity.y, 1);
        Vector3 offset = bullet.transform.position - Find("Gun").transform.position, up = Find("Gun").transform.up;
        // A zero cross product means the bullet sits on the gun's own axis; offset.y below -1.5
        // means it spawned well ahead of the gun, at the muzzle.
        Assert.Equal(0f, offset.x * up.y - offset.y * up.x, 3);
        Assert.True(offset.y < -1.5f);
        Assert.True(Get<AudioSource>("Gun").isPlaying);
        Assert.Equal(1, ShotsIn(30));

        // Auto-fire off: shots only while aiming.
        Run("toggle AutoShoot", "release \"Joystick Aim\"");
        Assert.Equal(0, ShotsIn(60));
        Run("touch \"Joystick Aim\" 1200 500", "touch \"Joystick Aim\" 1300 500");
        Assert.Equal(2, ShotsIn(60));
    }

    [Fact]
    public void ShotIsSilentWithSoundOff()
    {
        PlayerPrefs.SetInt("Sound", -1);
        StartGame();
        Assert.Equal(1, ShotsIn(40));
        Assert.False(Get<AudioSource>("Gun").isPlaying);
    }

    [Fact]
    public void BulletIsRemovedByAWallOnly()
    {
        StartGame();
        // A bullet that hits the tank must survive, so a wall is the only thing that removes it
        // here.
        Run("frames 40", "hit Bullet0(Clone) Tank", "frames 1");
        Assert.Equal(1, Count("Bullet0(Clone)"));
        Run("hit Bullet0(Clone) Wall", "frames 1");
        Assert.Equal(0, Count("Bullet0(Clone)"));
    }

    [Fact]
    public void WavesSpawnOutsideTheViewAndGrow()
    {
        PlayerPrefs.SetInt("AutoShoot", -1);
        StartGame();
        // Capping the crowd at 3 and the monster life at 1 makes the wave sizes exact: 10 kills in
        // wave 1 and 11 in wave 2.
        MainVar.MonsterMax = 3;
        Scenes.Monster.GetComponent<BasicChase>().life = 1;
        Vector3 view = Camera.main.WorldToViewportPoint(NextMonster().transform.position);
        // The spawn must lie at least 0.09 outside the viewport's 0 to 1 range on one axis.
        Assert.True(view.x < -0.09f || view.x > 1.09f || view.y < -0.09f || view.y > 1.09f);
        Run("frames 120");
        Assert.Equal(3, Find("Spawner").transform.childCount);

        Assert.Equal(10, ClearWave());
        Assert.True(Get<Animator>("Wave").enabled);
        // The test sends UpdateWave itself, which shows the next wave number.
        Run("send Wave UpdateWave");
        Assert.Equal("2", Get<Text>("Wave").text);
        // 290 frames without a spawn show the pause between waves.
        Run("frames 290");
        Assert.Equal(0, Find("Spawner").transform.childCount);
        Assert.Equal(11, ClearWave());
    }

    [Fact]
    public void MonsterChasesTakesBulletsAndDies()
    {
        PlayerPrefs.SetInt("AutoShoot", -1);
        StartGame();
        // Loot is switched off on the prefab, so only the chased monster, set to 100, may drop a
        // bonus.
        Scenes.Monster.GetComponent<BasicChase>().ChanceLoot = 0;
        GameObject monster = NextMonster();
        monster.GetComponent<BasicChase>().ChanceLoot = 100;
        Run("frames 1");
        // The tank stands at the origin, so the negated monster position points toward it. A
        // normalised dot product above 0.999 means it moves almost straight at the tank at a speed
        // of 7.
        Vector2 velocity = monster.GetComponent<Rigidbody2D>().velocity, toTank = -monster.transform.position;
        Assert.Equal(7f, velocity.magnitude, 2);
        Assert.True((velocity.x * toTank.x + velocity.y * toTank.y) / (7 * toTank.magnitude) > 0.999f);

        ShootMonster();
        // Life 2 after one hit means it started with 3, so the third shot kills it.
        Assert.Equal(2, monster.GetComponent<BasicChase>().life);
        Assert.Equal(0, Count("Bullet0(Clone)"));
        ShootMonster();
        ShootMonster();
        Assert.False(monster);
        Assert.Equal(1, Count("Blood(Clone)"));
        Quaternion turn = Find("Blood(Clone)").transform.rotation;
        // z² + w² = 1 means the blood's rotation turns only about the z axis.
        Assert.Equal(1f, turn.z * turn.z + turn.w * turn.w, 3);
        Assert.Equal(1, Scenes.Objects().Count(g => g.GetComponent<Bonus>() != null));
        Assert.Equal(100, MainVar.Score);
        Assert.Equal(1, MainVar.MonsterKilled);
        Assert.Equal(0, MainVar.MonsterCount);

        // A second bullet in the same step does not kill the dying monster again.
        NextMonster().GetComponent<BasicChase>().life = 1;
        Object.Instantiate(MainVar.TankList[0].Bullet).name = "Second";
        Run("hit Second Monster(Clone)");
        ShootMonster();
        Assert.Equal(1, Scenes.Objects().Count(g => g.GetComponent<Bonus>() != null));
        Assert.Equal(200, MainVar.Score);
        Assert.Equal(2, MainVar.MonsterKilled);
    }

    [Fact]
    public void RepairAndCoinsPickups()
    {
        StartGame();
        // Starting at life 1, Repair must refill life to the maximum of 5 and the bar to 1.
        Get<LifeManipulator>("Tank").Life = 1;
        Pickup(Bonus.Type.Repair);
        Assert.Equal(5f, Get<LifeManipulator>("Tank").Life);
        Assert.Equal(1f, Get<Slider>("Slider").value);
        Pickup(Bonus.Type.Coins);
        Assert.Equal(10, MainVar.coins);
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void BombKillsEveryMonsterAndHoldsTheWave()
    {
        PlayerPrefs.SetInt("AutoShoot", -1);
        StartGame();
        // Loot is switched off so that killed monsters drop nothing. After the first spawn and 40
        // frames two monsters stand, and the bomb must kill both for 100 each.
        Scenes.Monster.GetComponent<BasicChase>().ChanceLoot = 0;
        NextMonster();
        Run("frames 40");
        Assert.Equal(2, Find("Spawner").transform.childCount);
        Pickup(Bonus.Type.Bomb);
        Assert.Equal(0, Find("Spawner").transform.childCount);
        Assert.Equal(200, MainVar.Score);
        Assert.True(Find("BombFlash").activeSelf);
        // The bomb also sets the spawn timer to 0.5, and the next 170 frames must stay empty
        // before spawning starts again.
        Assert.Equal(0.5f, Get<Spawner>("Spawner").SpawnTime);
        Run("frames 170");
        Assert.Equal(0, Find("Spawner").transform.childCount);
        NextMonster();
    }

    [Fact]
    public void SpeedFireDoublesTheRateForTenSeconds()
    {
        StartGame();
        // The ranges allow for where the first shot falls in each window: about 10 shots in 300
        // frames normally, about 20 under SpeedFire.
        Assert.InRange(ShotsIn(300), 9, 11);
        Pickup(Bonus.Type.SpeedFire);
        Assert.InRange(ShotsIn(300), 18, 21);
        // After these frames and the window above, SpeedFire must be over and the normal rate
        // back.
        Run("frames 300");
        Assert.InRange(ShotsIn(300), 9, 11);
    }

    [Fact]
    public void ProtectorShowsTheShieldThatKillsMonsters()
    {
        StartGame();
        // The shield must still be up after 500 frames and down within 120 more.
        Pickup(Bonus.Type.Protector);
        Assert.True(Find("Shield").activeSelf);
        GameObject monster = NextMonster();
        Run("hit Shield Monster(Clone)", "frames 1");
        Assert.False(monster);
        Assert.Equal(1, MainVar.MonsterKilled);
        Run("frames 500");
        Assert.True(Find("Shield").activeSelf);
        Run("frames 120");
        Assert.False(Find("Shield").activeSelf);
    }

    [Fact]
    public void MonsterTouchesEndTheGame()
    {
        PlayerPrefs.SetInt("Score", 99999);
        PlayerPrefs.SetInt("BestWave", 7);
        // Starts from the menu and goes through the shop, so the game scene is loaded the way a
        // player reaches it.
        Scenes.Start("Menu");
        Run("frames 1", "send ShopPanel StartGame", "frames 1");
        LifeManipulator life = Get<LifeManipulator>("Tank");
        for (int hit = 1; hit <= 5; hit++)
        {
            GameObject monster = NextMonster();
            Assert.False(Find("GameOver").activeSelf);
            Run("hit Monster(Clone) Tank", "frames 1");
            Assert.False(monster);
            // Each touch removes the monster and takes one life point; the bar shows life over the
            // maximum of 5, e.g. 3 / 5 = 0.6 after the second hit.
            Assert.Equal(5 - hit, life.Life);
            Assert.Equal((5 - hit) / 5f, life.LifeBar.value, 3);
        }
        Assert.True(Find("GameOver").activeSelf);
        Assert.Equal(MainVar.Score.ToString(), Get<Text>("FinalScore").text);
        Assert.Equal("5", Get<Text>("ZombieKilled").text);
        Assert.Matches("^0:0:[0-9]+$", Get<Text>("TimeSurvived").text);
        Assert.False(Find("Joystick Move").activeSelf);
        Assert.False(Find("Tank").activeSelf);
        // Saved records higher than this run's score and wave must stay as they were.
        Assert.Equal(99999, PlayerPrefs.GetInt("Score"));
        Assert.Equal(7, PlayerPrefs.GetInt("BestWave"));

        // A new record is saved.
        PlayerPrefs.DeleteAll();
        Run("send \"Main Camera\" Menu", "frames 1", "send ShopPanel StartGame", "frames 1");
        Get<LifeManipulator>("Tank").Life = 1;
        NextMonster();
        Run("hit Monster(Clone) Tank", "frames 1");
        Assert.Equal(MainVar.Score, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("BestWave"));
    }

    [Fact]
    public void ReviveOnceWithShieldAndInvincibility()
    {
        StartGame();
        LifeManipulator life = Get<LifeManipulator>("Tank");
        life.Life = 1;
        NextMonster();
        // The first death offers a revive instead of game over.
        Run("hit Monster(Clone) Tank", "frames 1");
        Assert.True(Find("Revive").activeSelf);
        Run("send Tank Revive", "frames 1");
        Assert.False(Find("GameOver").activeSelf);
        Assert.True(Find("Tank").activeSelf && Find("Gun").activeSelf && Find("Joystick Move").activeSelf);
        Assert.True(Find("Shield").activeSelf);
        // Reviving brings everything back at full life, with the shield up.
        Assert.Equal(5f, life.Life);

        NextMonster();
        Run("hit Monster(Clone) Tank", "frames 1");
        // While the shield lasts, a monster's touch costs no life.
        Assert.Equal(5f, life.Life);
        Run("frames 300");
        Assert.False(Find("Shield").activeSelf);
        life.Life = 1;
        NextMonster();
        Run("hit Monster(Clone) Tank", "frames 1");
        // The revive is offered only once: the second death goes straight to game over.
        Assert.True(Find("GameOver").activeSelf);
        Assert.False(Find("Revive").activeSelf);
    }

    [Fact]
    public void UpgradesEveryTenthWave()
    {
        StartGame();
        // Wave 9 must not offer an upgrade; wave 10 must.
        Get<Spawner>("Spawner").Wave = 9;
        Run("send Wave WaveTen");
        Assert.False(Find("Upgrade").activeSelf);
        Get<Spawner>("Spawner").Wave = 10;
        // StopTime freezes the game, so there are no shots while the cards are shown.
        Run("send Wave WaveTen", "send Upgrade StopTime", "frames 1");
        Assert.True(Find("Upgrade").activeSelf);
        Assert.Equal(0, ShotsIn(60));
        Assert.Equal("LIFE BOOST", Get<UpgradeIngame>("LifeCard").MainName.text);
        Assert.Equal("Shoot 50% more speed", Get<UpgradeIngame>("ShootCard").Desc.text);
        Assert.Equal("SPEED BOOST", Get<UpgradeIngame>("SpeedCard").MainName.text);

        // The test turns the animator off to check that choosing a card turns it back on and
        // restarts time.
        Get<Animator>("Upgrade").enabled = false;
        Run("send LifeCard SelectedBoostAction");
        // The life card raises both the maximum and the current life from 5 to 7.
        Assert.Equal(7f, Get<LifeManipulator>("Tank").MaxLife);
        Assert.Equal(7f, Get<LifeManipulator>("Tank").Life);
        Assert.False(Find("Upgrade").activeSelf);
        Assert.True(Get<Animator>("Upgrade").enabled);
        Assert.Equal(1f, Time.timeScale);
        Run("send ShootCard SelectedBoostAction", "send SpeedCard SelectedBoostAction");
        // All three cards can be picked in a row; their effects add up.
        Assert.Equal(0.4f, Get<Controls>("Main Camera").ShootCooldownDefault, 3);
        Assert.Equal(21f, Get<Controls>("Main Camera").Speed);
    }

    [Fact]
    public void PauseStopsAndRestartsTime()
    {
        StartGame();
        // Pausing must hide BombFlash, which the test shows first.
        Run("active BombFlash on", "send PauseMenu PauseGame");
        Assert.True(Find("PauseMenu").activeSelf);
        Assert.False(Find("BombFlash").activeSelf);
        Assert.Equal(0, ShotsIn(60));
        Run("send PauseMenu PauseGame");
        Assert.False(Find("PauseMenu").activeSelf);
        // Unpausing gives back normal firing, two shots in 60 frames.
        Assert.Equal(2, ShotsIn(60));
    }

    [Fact]
    public void ShownScoreCountsUpInTens()
    {
        PlayerPrefs.SetInt("AutoShoot", -1);
        StartGame();
        // The shown score rises ten per frame, drawn large in green while counting. For a score of
        // 35 it reads 10 after one frame, reaches 40 and goes back to font size 150.
        MainVar.Score = 35;
        Run("frames 1");
        Text score = Get<Text>("Score");
        Assert.Equal("10", score.text);
        Assert.Equal(250, score.fontSize);
        Assert.Equal(200 / 255f, score.color.g, 3);
        Run("frames 4");
        Assert.Equal("40", score.text);
        Assert.Equal(150, score.fontSize);
    }

    [Fact]
    public void ShakeMovesShakerCamForItsTime()
    {
        StartGame();
        // The shake offset stays within 0.2, and after 30 more frames the ShakerCam must be back
        // at its local origin.
        Run("send ShakerCam TriggerShake 0.5", "frames 1");
        Vector3 shaken = Find("ShakerCam").transform.localPosition;
        Assert.InRange(shaken.magnitude, 0.0001f, 0.2f);
        Run("frames 30");
        Assert.Equal(0f, Find("ShakerCam").transform.localPosition.magnitude);
    }

    [Fact]
    public void TankLeavesMarksThatFade()
    {
        StartGame();
        // With the tank turned 90 degrees about z, its up points toward -x, and the newest mark
        // must copy that rotation and take the gun's position.
        Find("Tank").transform.rotation = Quaternion.Euler(0, 0, 90);
        Find("Gun").transform.localPosition = new Vector3(1, 2, 0);
        Run("frames 1");
        GameObject mark = Scenes.Objects().Last(g => g.name == "TraceMark(Clone)");
        // Comparing ToString output checks the position at the precision of Vector3's printed form
        // rather than exact floats.
        Assert.Equal(new Vector3(1, 2, 0).ToString(), mark.transform.position.ToString());
        Assert.Equal(-1f, mark.transform.up.x, 3);
        Run("frames 60");
        // Marks are laid and faded at the same time, so about 30 stay alive at once.
        Assert.InRange(Count("TraceMark(Clone)"), 29, 31);
    }

    [Fact]
    public void RetryAndMenuLoadTheirScenes()
    {
        StartGame();
        // Retry reloads the game with the score back at zero; Menu loads the menu, whose Canvas
        // holds SetCoinsText and which has no Main Camera.
        Run("frames 40", "send \"Main Camera\" Retry", "frames 1");
        Assert.Equal(0, MainVar.Score);
        Assert.Equal("0", Get<Text>("Score").text);
        Run("send \"Main Camera\" Menu", "frames 1");
        Assert.Null(Find("Main Camera"));
        Assert.NotNull(Get<SetCoinsText>("Canvas"));
    }

    [Fact]
    public void AnimationHelpersHideAndStop()
    {
        StartGame();
        Get<Animator>("Wave").enabled = true;
        // UnEnable must hide its object, and UnEnableAnimator must turn its animator off.
        Run("active BombFlash on", "send BombFlash UnEnable", "send Wave UnEnableAnimator");
        Assert.False(Find("BombFlash").activeSelf);
        Assert.False(Get<Animator>("Wave").enabled);
    }
}

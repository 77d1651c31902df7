/*
 * Tests a mission scene through the GameTest base. Each test loads scene 1 with preference pairs,
 * advances time with Host.Play and calls spawner, GUI, health and ad methods directly. It then
 * checks panels, texts, time scale and the preferences read back through Pref. Gui, Spawner,
 * PlayerHealth.instance and AdsManager.instance are shared scene objects, so looping tests call
 * Load again at the top of each pass. The asserted panel numbers are 2 while playing, 3 when
 * paused, 4 on failure and 5 on completion.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class MissionTests : GameTest
{
    [Fact]
    public void MissionStartsWithItsSkyWavesAndSpawnPoints()
    {
        // Mission 4 selects index 4 of each per-mission spawner array, and loading raises
        // PlayedOnce from 2 to 3.
        Load(1, ("MISSIONNUMBER", 4), ("PlayedOnce", 2));
        Assert.Equal(2, Gui.currentpanel);
        Assert.True(Gui.controlManager.activeSelf);
        Assert.Equal(Spawner.color[4], RenderSettings.ambientSkyColor);
        Assert.Same(Spawner.secondSkybox[4], RenderSettings.skybox);
        // The enemy count to spawn starts at 6 here, while the first wave of mission 1 below has
        // 4.
        Assert.Equal((Spawner.maxWaves[4], 6f), (Spawner.maxNuWave, Spawner.numberOfEnemieToSpawn));
        Assert.Equal(Spawner.waveSpawnerspointss[4].GetComponentsInChildren<Transform>(), Spawner.placeToSpawn);
        Assert.Equal(3, Pref("PlayedOnce"));
    }

    [Fact]
    public void WavesSpawnAndGrowByTwo()
    {
        Load(1, ("MISSIONNUMBER", 1));
        // After one second the first wave is running: its banner is shown and 4 enemies exist,
        // each carrying NavigationScript.
        Host.Play(1);
        Assert.True(Spawner.waveText.enabled);
        Assert.Equal(("Wave 1", "Enemies 4/4"), (Spawner.waveText.text, Spawner.enemyText.text));
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<NavigationScript>().Length);
        Host.Play(2);
        // By two seconds the wave banner is hidden again.
        Assert.False(Spawner.waveText.enabled);
        // Four ReduceEnemies calls clear wave 1, and the next wave grows by two, from 4 to 6.
        for (var i = 0; i < 4; i++) Spawner.ReduceEnemies();
        Host.Play(3);
        Assert.Equal(("Wave 2", "Enemies 6/6"), (Spawner.waveText.text, Spawner.enemyText.text));
    }

    [Fact]
    public void BossAfterTheLastWaveOrCompleteInMissionsFourAndFive()
    {
        // Each mission is played through every wave by killing all spawned enemies after each 3
        // second stretch.
        foreach (var mission in new[] { 2, 4, 5 })
        {
            Load(1, ("MISSIONNUMBER", mission));
            while (Spawner.waveNumber < Spawner.maxNuWave)
            {
                Host.Play(3);
                while (Spawner.numberOfEnemiesSpawned > 0) Spawner.ReduceEnemies();
            }
            Host.Play(0.04f);
            var names = UnityEngine.Object.FindObjectsOfType<NavigationScript>().Select(n => n.gameObject.name).ToList();
            // Only mission 2 brings a Boss after the last wave; missions 4 and 5 go straight to
            // completion, and mission 5 spawns no Monster either.
            Assert.Equal(mission == 2, names.Contains("Boss"));
            if (mission == 5) Assert.DoesNotContain("Monster", names);
            // In mission 2 the boss must be killed before panel 5 appears; every mission reaches
            // that panel within 2.4 seconds.
            if (mission == 2) Spawner.ReduceEnemies();
            Host.Play(2.4f);
            Assert.Equal(5, Gui.currentpanel);
        }
    }

    [Fact]
    public void EnemiesWalkRunAndAttackByDistance()
    {
        Load(1, ("MISSIONNUMBER", 2));
        var zombie = Spawn(0, 30);
        var agent = zombie.GetComponent<NavMeshAgent>();
        // Each tuple moves the zombie along z and checks its animation state and agent speed. At
        // 30 it walks at 1.9, at 10 it runs at 2.5, and at 3 it attacks with speed 0.
        foreach (var (distance, state, speed) in new[] { (30f, "Walk", 1.9f), (10f, "Run", 2.5f), (3f, "Attack", 0f) })
        {
            zombie.transform.position = new Vector3(0, 0, distance);
            Host.Play(0.04f);
            Assert.True(Plays(zombie, state));
            Assert.Equal(speed, agent.speed);
        }
        // A type 2 spawn plays Scream first and switches to Walk after another 0.02 seconds.
        var monster = Spawn(2, 10);
        Host.Play(0.02f);
        Assert.True(Plays(monster, "Scream"));
        Host.Play(0.02f);
        Assert.True(Plays(monster, "Walk"));
        // From z = 30, LookAtPlayer turns the zombie to face down the z axis, checked to three
        // decimals.
        zombie.GetComponent<NavigationScript>().LookAtPlayer();
        Assert.Equal(-1, zombie.transform.forward.z, 3);
    }

    [Fact]
    public void InMissionThreeEnemiesHeadForTheDamagepoint()
    {
        Load(1, ("MISSIONNUMBER", 3));
        Host.Play(1);
        var zombie = Spawn(0, 50);
        Host.Play(0.02f);
        // In mission 3 the target is the object named damagepoint, and the enemy runs toward it at
        // 3.5.
        Assert.Equal("damagepoint", zombie.GetComponent<NavigationScript>().target.name);
        Assert.True(Plays(zombie, "Run"));
        Assert.Equal(3.5f, zombie.GetComponent<NavMeshAgent>().speed);
        var enemies = Spawner.numberOfEnemiesSpawned;
        // Reaching the damagepoint drops the enemy count by one within a frame, and the zombie is
        // destroyed within 2.3 seconds.
        zombie.transform.position = GameObject.FindGameObjectWithTag("damagepoint").transform.position;
        Host.Play(0.02f);
        Assert.Equal(enemies - 1, Spawner.numberOfEnemiesSpawned);
        Host.Play(2.3f);
        Assert.True(zombie == null);
        // A type 2 enemy placed at z = -5 makes the mission fail, showing panel 4 within 0.04
        // seconds.
        Spawn(2, -5);
        Host.Play(0.04f);
        Assert.Equal(4, Gui.currentpanel);
    }

    [Fact]
    public void DamageLowersHealthUntilTheMissionFails()
    {
        Load(1);
        // Health starts at 100, so 30 damage leaves 70 in both the field and the text. The next 70
        // damage reaches 0, which shows the failed panel and stops time.
        PlayerHealth.instance.ReduceHealth(30);
        Assert.Equal((70f, "70"), (Gui.playerhealth, Gui.healthText.text));
        PlayerHealth.instance.ReduceHealth(70);
        Assert.Equal(4, Gui.currentpanel);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTimeAndShowsAnAd()
    {
        Load(1);
        // OnPause must log an Advertisement.Show call, set timeScale to 0 and show panel 3;
        // OnResume restores 1 and panel 2.
        Assert.Contains("Advertisement.Show", Logged(Gui.OnPause));
        Assert.Equal((0f, 3), (Time.timeScale, Gui.currentpanel));
        Gui.OnResume();
        Assert.Equal((1f, 2), (Time.timeScale, Gui.currentpanel));
    }

    [Fact]
    public void CompletedLevelEarnsMedalsAndStars()
    {
        // Level 2 is picked through the menu instead of Load.
        Gui.SelectLevel(2);
        Host.Play(3.1f);
        PlayerHealth.instance.ReduceHealth(20);
        // With 80 health, completion keeps panel 2 at 2.2 seconds and shows panel 5 by 2.4
        // seconds, with time stopped and the rate panel open. It stores MISSIONNUMBER 1,
        // missionunlock 2 and Medal 3, and the menu then shows star3 in the second medal slot.
        Gui.missionComplete();
        Host.Play(2.2f);
        Assert.Equal(2, Gui.currentpanel);
        Host.Play(0.2f);
        Assert.Equal((5, 0f), (Gui.currentpanel, Time.timeScale));
        Assert.True(Gui.rateUsPanel.activeSelf);
        Assert.Equal((1, 2, 3), (Pref("MISSIONNUMBER"), Pref("missionunlock"), Pref("Medal")));
        Gui.mainMenu();
        Host.Play(0.04f);
        Assert.Same(Gui.star3, Gui.Medals[1].sprite);
    }

    [Fact]
    public void MedalsFollowHealthBands()
    {
        // Medal bands: health 60 earns 2, 30 earns 1 and 0 earns 0. Each count is written to both
        // Medal and Medal5, for CurrentLevel 5.
        foreach (var (health, medals) in new[] { (60f, 2), (30f, 1), (0f, 0) })
        {
            Load(1, ("CurrentLevel", 5), ("Medal", 0), ("Medal5", 0));
            Gui.playerhealth = health;
            Gui.OnComplete();
            Assert.Equal((medals, medals), (Pref("Medal"), Pref("Medal5")));
        }
    }

    [Fact]
    public void EverySecondFailureAsksForARating()
    {
        Load(1);
        // failRate counts failures: the first stores 1 without the rate panel, and the second
        // resets it to 0 and opens the panel.
        Gui.OnFailed();
        Assert.Equal((4, 0f, 1), (Gui.currentpanel, Time.timeScale, Pref("failRate")));
        Assert.False(Gui.rateUsPanel.activeSelf);
        Gui.OnFailed();
        Assert.Equal(0, Pref("failRate"));
        Assert.True(Gui.rateUsPanel.activeSelf);
    }

    [Fact]
    public void AfterAMissionNextRestartOrMenu()
    {
        // Each tuple holds a button action, the starting mission, the expected scene and the
        // expected MISSIONNUMBER afterwards. OnNext from 3 stays in scene 1 but from 8 returns to
        // scene 0, and OnRestart lowers 3 to 2 while Restart keeps 3.
        foreach (var (click, mission, scene, missionAfter) in new (Action, int, int, int)[] {
            (() => Gui.OnNext(), 3, 1, 3), (() => Gui.OnNext(), 8, 0, 8), (() => Gui.OnRestart(), 3, 1, 2), (() => Gui.Restart(), 3, 1, 3), (() => Gui.mainMenu(), 3, 0, 3) })
        {
            Load(1, ("MISSIONNUMBER", mission));
            // The old Gui reference is kept so the test can check that it is destroyed by the
            // scene change.
            var gui = Gui;
            click();
            Host.Play(0.04f);
            Assert.True(gui == null);
            Assert.Equal((scene, missionAfter), (Scene, Pref("MISSIONNUMBER")));
        }
        // After every click variant, GotolevelScreen reads 1.
        Assert.Equal(1, Pref("GotolevelScreen"));
    }

    [Fact]
    public void DirectionMarkerShowsWhileAZombieStandsInTheTrigger()
    {
        Load(1);
        var zone = new GameObject("left");
        // With direction 2, the marker this trigger lights is img[1].
        var trigger = zone.AddComponent<trigcheck>();
        trigger.direction = 2;
        trigger.img = Enumerable.Range(0, 4).Select(i => new GameObject("marker" + i)).ToArray();
        Array.ForEach(trigger.img, i => i.SetActive(false));
        var zombie = Spawn(0, 30);
        Collider Part(string tag)
        {
            var part = new GameObject(tag) { tag = tag };
            part.transform.SetParent(zombie.transform);
            return part.AddComponent<Collider>();
        }
        var flesh = Part("Flesh");
        var head = Part("head");
        // A head entering lights the marker and sets the zombie's ZombieAnimator.once. A head exit
        // leaves the marker on, and only the Flesh exit clears it.
        zone.SendMessage("OnTriggerEnter", head);
        Host.Play(0.02f);
        Assert.True(trigger.img[1].activeSelf);
        Assert.True(zombie.GetComponent<ZombieAnimator>().once);
        zone.SendMessage("OnTriggerExit", head);
        Host.Play(0.02f);
        Assert.True(trigger.img[1].activeSelf);
        zone.SendMessage("OnTriggerExit", flesh);
        Host.Play(0.02f);
        Assert.False(trigger.img[1].activeSelf);
        zone.SendMessage("OnTriggerEnter", flesh);
        // With hp set to 1, the Flesh entry does not light the marker.
        zombie.GetComponent<DamageManager>().hp = 1;
        Host.Play(0.02f);
        Assert.False(trigger.img[1].activeSelf);

        // Two zombies inside: the marker stays until both have walked out.
        zombie.GetComponent<DamageManager>().hp = 100;
        var first = flesh;
        zombie = Spawn(0, 30);
        var second = Part("Flesh");
        zone.SendMessage("OnTriggerEnter", second);
        zone.SendMessage("OnTriggerExit", second);
        // The second zombie's exit leaves the marker lit, because the first zombie's Flesh
        // collider is still inside.
        Host.Play(0.04f);
        Assert.True(trigger.img[1].activeSelf);
        zone.SendMessage("OnTriggerExit", first);
        Host.Play(0.02f);
        Assert.False(trigger.img[1].activeSelf);
    }

    [Fact]
    public void InterstitialLoadsAtStartAndAfterEachShow()
    {
        Load(1);
        // Each ShowInterstitial call must log an interstitial load, so a new one is requested
        // after every show.
        Assert.Contains("Interstitial interstitial", Logged(AdsManager.instance.ShowInterstitial));
        Assert.Contains("Interstitial interstitial", Logged(AdsManager.instance.ShowInterstitial));
    }
}

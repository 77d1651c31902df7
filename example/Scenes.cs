// The two scenes that Unity would load, built in code: scene 0, the menu, and scene 1, "ZombieL!",
// the mission. Each holds the real components with plain inspector values and placeholder objects.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Build indexes follow list order, so the menu is scene 0 and the mission scene 1. Gui
        // returns its manager, so it needs a lambda to fit the Action slot, while Mission returns
        // nothing and goes in as a method group.
        Host.scenes.Add(("Menu", () => Gui()));
        Host.scenes.Add(("ZombieL!", Mission));
    }

    static GuiManager Gui()
    {
        // Fill first gives every public object field an active placeholder. The lines below
        // overwrite the array fields, which Fill leaves alone, with numbered inactive children.
        var gui = Fill(new GameObject("GuiManager").AddComponent<GuiManager>());
        gui.uiPanels = Objects(gui, "panel", 17);
        gui.uiPanels[0].SetActive(true);
        gui.loadingImages = Objects(gui, "loadingImage", 2);
        gui.EnemyDiscription = Objects(gui, "enemy", 3);
        gui.LoactionDiscription = Objects(gui, "location", 3);
        gui.GunDiscription = Objects(gui, "gun", 4);
        gui.gunPrice = new[] { 0, 1000, 2000, 3000 };
        gui.levelButtons = Objects(gui, "level", 3, typeof(Button));
        gui.SublevelButtons = Objects(gui, "chapter1Level", 5, typeof(Button));
        gui.SublevelButtons2 = Objects(gui, "chapter2Level", 5, typeof(Button));
        gui.SublevelButtons3 = Objects(gui, "chapter3Level", 5, typeof(Button));
        // Each medal child carries an Image, and the array keeps those Images rather than the
        // objects.
        gui.Medals = Objects(gui, "medal", 15, typeof(Image)).Select(m => m.GetComponent<Image>()).ToArray();
        gui.missionLocks = Objects(gui, "missionLock", 9);
        Array.ForEach(gui.missionLocks, l => l.SetActive(true));
        // Fill made this panel active, so it is hidden here to start.
        gui.rateUsPanel.SetActive(false);
        return gui;
    }

    static void Mission()
    {
        // The mission scene carries its own full menu manager, built the same way.
        Gui();
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<FPSPlayer>();
        player.AddComponent<PlayerHealth>();
        new GameObject("damagepoint") { tag = "damagepoint" }.transform.position = new Vector3(0, 0, -5);

        var spawner = Fill(new GameObject("WaveSpawner").AddComponent<WaveSpawner>());
        spawner.gameObject.AddComponent<AudioSource>();
        spawner.numberOfEnemieToSpawn = 4;
        var prefabs = new GameObject("Prefabs");
        // Prefabs is inactive, so the enemy templates under it are never woken, updated or found.
        // Instantiate copies one without a parent, and that copy is active.
        prefabs.SetActive(false);
        spawner.zombieToSpawm = new[] { Enemy(prefabs, "Zombie", typeof(ZombieAnimator)), Enemy(prefabs, "Hound", typeof(ZombieAnimator1)), Enemy(prefabs, "Monster", typeof(MonstersAnimator)) };
        var missions = Enumerable.Range(0, 9).ToArray();
        // Repeat puts the same Boss object in all nine slots, one for each mission index from 0 to
        // 8.
        spawner.bigMonster = Enumerable.Repeat(Enemy(prefabs, "Boss", typeof(MonstersAnimator)), 9).ToArray();
        // Red rises with the mission: mission 0 gives 0, mission 4 gives 0.5 and mission 8 gives
        // 1.
        spawner.color = missions.Select(m => new Color(m / 8f, 0.2f, 0.2f)).ToArray();
        spawner.secondSkybox = missions.Select(m => new Material { name = "skybox" + m }).ToArray();
        spawner.maxWaves = missions.Select(m => 2f).ToArray();
        spawner.waveSpawnerspointss = missions.Select(m => Child(spawner, "spawnPoints" + m, true)).ToArray();
        // Each mission's holder gets four active points, 30 units out along each horizontal axis.
        foreach (var points in spawner.waveSpawnerspointss)
            foreach (var (x, z) in new[] { (30, 0), (-30, 0), (0, 30), (0, -30) })
                Child(points.transform, "point", true).transform.position = new Vector3(x, 0, z);
        // The unit id is set after AddComponent has run Awake. Start, on the next frame, creates
        // the ad with it.
        new GameObject("AdsManager").AddComponent<AdsManager>().interstitialAdUnitId = "interstitial";
    }

    static GameObject Enemy(GameObject prefabs, string name, Type animator)
    {
        var enemy = Child(prefabs.transform, name, true);
        var navigation = enemy.AddComponent<NavigationScript>();
        // The flags follow the exact animator type: ZombieAnimator1 makes a hound,
        // MonstersAnimator a monster, and plain ZombieAnimator neither.
        navigation.isHound = animator == typeof(ZombieAnimator1);
        navigation.isMonster = animator == typeof(MonstersAnimator);
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent(animator);
        enemy.AddComponent<DamageManager>();
        return enemy;
    }

    /// <summary>Gives each public object field a placeholder: a child object with the component the field holds.</summary>
    static T Fill<T>(T script) where T : Component
    {
        // Fields are read from the static type T. Only GameObject, Component and other engine
        // Object types are filled; arrays, strings and numbers keep their values.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Child(script, field.Name, true));
            else if (field.FieldType.IsSubclassOf(typeof(Component)))
                field.SetValue(script, Child(script, field.Name, true).AddComponent(field.FieldType));
            else if (field.FieldType.IsSubclassOf(typeof(UnityEngine.Object)))
                field.SetValue(script, Activator.CreateInstance(field.FieldType));
        return script;
    }

    static GameObject Child(Component parent, string name, bool active)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }

    /// <summary>Numbered inactive children, each with the given component.</summary>
    static GameObject[] Objects(Component parent, string name, int count, Type component = null) =>
        Enumerable.Range(0, count).Select(i =>
        {
            // Names count up from name0, so 17 panels run from panel0 to panel16.
            var child = Child(parent, name + i, false);
            if (component != null) child.AddComponent(component);
            return child;
        }).ToArray();
}

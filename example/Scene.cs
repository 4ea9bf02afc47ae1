using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Kino;
using Gallanix;

/// <summary>
/// The engine's UI button: a click calls the public handler on its target.
/// </summary>
public class Button : MonoBehaviour {
    public MonoBehaviour target;
    public string handler;
}

/// <summary>
/// Builds in code the scene that the engine would load: the game manager and main menu in play, and
/// the prefabs kept under one inactive root.
/// </summary>
public static class Scene {
    public static GameManager Build() {
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        Material material = new Material(Shader.Find("Standard"));

        GameObject cell = Make("Cell", prefabs);
        cell.AddComponent<BoxCollider>();
        AddRenderer(cell, material);
        Chunk chunk = Make("Chunk", prefabs).AddComponent<Chunk>();
        chunk.cellPrefab = cell.AddComponent<Cell>();
        chunk.size = new IntVector3(6, 6, 6);
        chunk.material = material;

        HitIndicator hitIndicator = Make("Hit Indicator", prefabs).AddComponent<HitIndicator>();
        hitIndicator.gameObject.AddComponent<ParticleSystem>();
        DeathExplosion explosion = Make("Death Explosion", prefabs).AddComponent<DeathExplosion>();
        explosion.gameObject.AddComponent<ParticleSystem>();

        GameObject xp = MakeBody("Experience", prefabs, material, 0.25f, false);
        xp.AddComponent<Experience>().pickupSound = Clip("pickupSound");
        HealthPickup healthPickup = MakeBody("Health Pickup", prefabs, material, 0.5f, false).AddComponent<HealthPickup>();
        Projectile projectile = MakeBody("Projectile", prefabs, material, 0.25f, true).AddComponent<Projectile>();

        MeleeEnemy melee = MakeEnemy<MeleeEnemy>("Melee Enemy", prefabs, material, explosion, xp, healthPickup);
        RangedEnemy ranged = MakeEnemy<RangedEnemy>("Ranged Enemy", prefabs, material, explosion, xp, healthPickup);
        ranged.projectilePrefab = projectile;
        ranged.shootSound = Clip("shootSound");

        Exit exit = Make("Exit", prefabs).AddComponent<Exit>();
        exit.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        exit.gameObject.AddComponent<ParticleSystem>();
        exit.exitSound = Clip("exitSound");

        Level level = Make("Level", prefabs).AddComponent<Level>();
        level.chunkPrefab = chunk;
        level.size = new IntVector3(3, 0, 3);
        level.enemyPrefabs = new Enemy[] { melee, ranged };
        level.exitPrefab = exit;

        LevelUpScreen levelUp = Make("Level Up Screen", prefabs).AddComponent<LevelUpScreen>();
        levelUp.header = MakeText("Header", levelUp.transform);
        Click(levelUp, "HealthUp");
        Click(levelUp, "DamageUp");

        DeathScreen death = Make("Death Screen", prefabs).AddComponent<DeathScreen>();
        death.gameOverMessage = MakeText("Game Over Message", death.transform);
        death.scoreMessage = MakeText("Score Message", death.transform);
        death.gameOvers = new TextAsset[] { new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameOvers.txt"))) };
        Click(death, "BackToMainMenu");
        Click(death, "Quit");

        Player player = MakePlayer(prefabs, material, hitIndicator, death);

        GameManager manager = new GameObject("Game Manager").AddComponent<GameManager>();
        manager.loadingScreen = Make("Loading Screen", prefabs).AddComponent<Camera>();
        manager.levelUpScreenPrefab = levelUp;
        manager.music = Clip("music");
        manager.levelPrefab = level;
        manager.playerPrefab = player;

        MainMenu menu = new GameObject("Main Menu").AddComponent<MainMenu>();
        menu.main = Make("Main", menu.transform);
        Click(manager, "StartGame", menu.main.transform);
        Click(menu, "OpenOptions", menu.main.transform);
        Click(menu, "QuitGame", menu.main.transform);
        menu.options = Make("Options", menu.transform);
        menu.options.SetActive(false);
        menu.sfxVolText = MakeText("Sfx Volume", menu.options.transform);
        menu.musicVolText = MakeText("Music Volume", menu.options.transform);
        Click(menu, "SetSfxVolume", menu.options.transform);
        Click(menu, "SetMusicVolume", menu.options.transform);
        Click(menu, "BackToMain", menu.options.transform);
        menu.sfxText = Clip("sfxText");
        manager.mainMenu = menu;
        return manager;
    }

    static Player MakePlayer(Transform prefabs, Material material, HitIndicator hitIndicator, DeathScreen death) {
        GameObject root = Make("Player", prefabs);
        root.tag = "Player";
        // Layer 9 is masked out of the shotgun's and the enemies' casts.
        root.layer = 9;
        root.AddComponent<Rigidbody>();
        root.AddComponent<SphereCollider>();
        Player player = root.AddComponent<Player>();
        player.deathScreenPrefab = death;
        player.hitSound = Clip("hitSound");

        GameObject mainCamera = Make("Main Camera", root.transform);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        player.mainDigitalGlitch = mainCamera.AddComponent<DigitalGlitch>();
        player.mainAnalogGlitch = mainCamera.AddComponent<AnalogGlitch>();
        GameObject weaponCamera = Make("Weapon Camera", mainCamera.transform);
        weaponCamera.AddComponent<Camera>();
        player.weaponDigitalGlitch = weaponCamera.AddComponent<DigitalGlitch>();
        player.weaponAnalogGlitch = weaponCamera.AddComponent<AnalogGlitch>();

        GameObject gun = Make("Shotgun", weaponCamera.transform);
        AddRenderer(gun, material);
        Shotgun shotgun = gun.AddComponent<Shotgun>();
        shotgun.damage = 24;
        shotgun.shots = 12;
        shotgun.hitIndicatorPrefab = hitIndicator.gameObject;
        shotgun.sound = Clip("sound");
        player.weapon = shotgun;

        GameObject hud = Make("HUD", root.transform);
        player.healthIndicator = MakeText("Health", hud.transform);
        player.floorIndicator = MakeText("Floor", hud.transform);
        player.levelIndicator = MakeText("Level", hud.transform);
        return player;
    }

    static T MakeEnemy<T>(string name, Transform prefabs, Material material, DeathExplosion explosion, GameObject xp, HealthPickup health) where T : Enemy {
        GameObject root = Make(name, prefabs);
        root.AddComponent<Rigidbody>();
        root.AddComponent<SphereCollider>();
        AddRenderer(Make("Graphics", root.transform), material);
        T enemy = root.AddComponent<T>();
        enemy.deathSound = Clip("deathSound");
        enemy.deathExplosionPrefab = explosion;
        enemy.experiencePrefab = xp.GetComponent<Experience>();
        enemy.healthPickupPrefab = health;
        return enemy;
    }

    // A moving thing: Rigidbody, sphere collider and renderer.
    static GameObject MakeBody(string name, Transform prefabs, Material material, float radius, bool trigger) {
        GameObject go = Make(name, prefabs);
        go.AddComponent<Rigidbody>();
        SphereCollider collider = go.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        AddRenderer(go, material);
        return go;
    }

    // Parented before any component is added, so that nothing wakes outside its prefab.
    static GameObject Make(string name, Transform parent) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static void AddRenderer(GameObject go, Material material) {
        go.AddComponent<MeshRenderer>().material = material;
    }

    static Text MakeText(string name, Transform parent) {
        return Make(name, parent).AddComponent<Text>();
    }

    static void Click(MonoBehaviour target, string handler, Transform parent = null) {
        Button button = Make(handler + " Button", parent ?? target.transform).AddComponent<Button>();
        button.target = target;
        button.handler = handler;
    }

    // A blank clip of one second, named after its field.
    static AudioClip Clip(string name) {
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }
}

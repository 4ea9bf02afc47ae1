/*
 * Drives the example game end to end through its scene. Each test builds or starts a game,
 * advances the engine frame by frame, and simulates button clicks and held inputs. It then checks
 * the visible texts, live objects, sound sources and static state such as GameManager.floor,
 * Player.player and the AudioManager volumes. Many checks depend on frame counts, so the number of
 * Engine.Frame calls between a step and its assert matters.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Gallanix;
using Xunit;

/// <summary>
/// One test a job of the game, through the example's scene.
/// </summary>
public class JobTests : GameTest {
    [Fact]
    public void MenuOptionsSwapPanelsAndStepVolumes() {
        GameManager manager = Scene.Build();
        Engine.Frame();
        MainMenu menu = manager.mainMenu;

        Program.Click("OpenOptions");
        Assert.True(menu.options.activeSelf);
        Assert.False(menu.main.activeSelf);
        // Both volumes start at the top step, 10 of 10, and every line of the options panel
        // carries a leading '>'.
        Assert.Equal(new[] { ">sfx volume: 10/10", ">music volume: 10/10" }, Texts());

        // Volume steps wrap past 10: two sfx clicks go 10 → 0 → 1 and one music click goes 10 → 0.
        // The stored volume is step/10, so sfx reads 0.1 and music 0.
        Program.Click("SetSfxVolume");
        Program.Click("SetSfxVolume");
        Program.Click("SetMusicVolume");
        Assert.Equal(new[] { ">sfx volume: 1/10", ">music volume: 0/10" }, Texts());
        Assert.Equal(0.1f, AudioManager.sfxVolume);
        Assert.Equal(0f, AudioManager.musicVolume);
        // The existing sfxText source is expected to follow the new sfx volume, not just later
        // sounds.
        Assert.Equal(0.1f, Sound("sfxText").volume);

        Program.Click("BackToMain");
        Assert.True(menu.main.activeSelf);
        Assert.False(menu.options.activeSelf);
        Program.Click("StartGame");
        Engine.Frame();
        // One frame after StartGame, no sfxText source remains.
        Assert.Null(Sound("sfxText"));
    }

    [Fact]
    public void QuitEndsTheExample() {
        // Program.Main reads button names from console input, one per line.
        StringReader input = new StringReader("QuitGame\nStartGame\n");
        Console.SetIn(input);
        Program.Main(new string[0]);
        Assert.True(Application.quitRequested);
        // The example stopped reading at the click.
        Assert.Equal("StartGame", input.ReadLine());

        Engine.Clear();
        // Quit on a death screen created directly, after clearing the engine, must raise the same
        // quit flag.
        new GameObject("Death Screen").AddComponent<DeathScreen>().Quit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void StartGameBuildsFloorZeroWithThePlayerAtItsStart() {
        GameManager manager = StartGame();
        Assert.False(manager.mainMenu.gameObject.activeSelf);
        Assert.Equal(0, GameManager.floor);
        Assert.True(Level.level != null);
        // The player is placed exactly on the level's start point.
        Assert.Equal(Level.level.GetStart(), Player.player.transform.position);
        Assert.True(Sound("music").isPlaying);
        // HUD order: health first, floor and time second, level third.
        string[] hud = Texts();
        Assert.Equal("health: 10/10", hud[0]);
        Assert.Equal("level: 0", hud[2]);
        Frames(5);
        // After a few frames the floor line shows the running time held in GameManager.time.
        Assert.Equal(string.Format("floor: 0 // time: {0}", GameManager.time), Texts()[1]);
    }

    [Fact]
    public void LevelGeneratesChunksStartAndScaledEnemies() {
        GameManager manager = Scene.Build();
        Level level = UnityEngine.Object.Instantiate(manager.levelPrefab);
        level.Generate(2, 1, 2, 5);
        Engine.Frame();

        // The level is five layers tall, so the top layer has index 4.
        Assert.Equal(5, level.size.y);
        Chunk top = level.GetChunk(new IntVector3(2, 4, 1));
        // Chunks are 6 units across, so chunk (2,4,1) sits at (2·6, 4·6, 1·6) = (12, 24, 6).
        Assert.Equal(new Vector3(12, 24, 6), top.transform.position);
        // The start chunk is on the top layer.
        Assert.Equal(4 * 6 + 3, level.GetStart().y);

        Enemy[] enemies = Live<Enemy>();
        Assert.NotEmpty(enemies);
        // Enemies alive after one frame must match the level's own count.
        Assert.Equal(enemies.Length, level.enemyCount);
        foreach (Enemy enemy in enemies) {
            Assert.Equal(12, enemy.health);
            Assert.Equal(1, enemy.damageModifier);
            // Linecast returns true when a collider lies between the two points, so no enemy has a
            // clear line to the start point.
            Assert.True(Physics.Linecast(enemy.transform.position, level.GetStart()));
        }
        // Room index is the position divided by the 6-unit chunk size and truncated. Every
        // occupied room must hold exactly two enemies.
        Vector3 room(Enemy e) => e.transform.position / 6;
        Assert.All(enemies.GroupBy(e => ((int)room(e).x, (int)room(e).y, (int)room(e).z)), r => Assert.Equal(2, r.Count()));
    }

    [Fact]
    public void ShotgunPelletsHitAnEnemyOncePerFireDelay() {
        StartGame();
        MeleeEnemy enemy = Spawn<MeleeEnemy>(1.5f);
        // The health check below expects the enemy to start from this 100, which keeps it alive
        // through a whole volley.
        enemy.maxHealth = 100;
        Engine.Frame();

        Input.Hold("Fire1", true);
        Frames(2);
        Input.Hold("Fire1", false);
        // Twelve pellets land, one hit indicator each, for 24 damage, 2 per pellet. Fire1 was held
        // for two frames, yet only one volley fires because canFire stays false during the delay.
        Assert.Equal(100 - 24, enemy.health);
        Assert.Equal(12, Live<HitIndicator>().Length);
        Assert.False(Player.player.weapon.canFire);

        // Thirty frames are enough for the fire delay to pass.
        Frames(30);
        Assert.True(Player.player.weapon.canFire);
        Input.Hold("Fire1", true);
        Engine.Frame();
        Assert.False(Player.player.weapon.canFire);
        // Deactivating the player sets canFire back to true, even in the middle of a delay.
        Player.player.gameObject.SetActive(false);
        Assert.True(Player.player.weapon.canFire);
    }

    [Fact]
    public void MeleeEnemyChargesAndHurtsThePlayer() {
        StartGame();
        MeleeEnemy enemy = Spawn<MeleeEnemy>(2);
        enemy.damageModifier = 1;
        // Runs at most 100 frames and stops at the first hit.
        for (int i = 0; i < 100 && Player.player.health == 10; i++) Engine.Frame();
        // With damage modifier 1, a melee hit costs 2 health.
        Assert.Equal(10 - 2, Player.player.health);
    }

    [Fact]
    public void MeleeEnemyThatMissesStaysInsideTheLevel() {
        StartGame();
        Player player = Player.player;
        Level level = Level.level;
        Vector3 start = level.GetStart();
        // The start room is on the top layer, so its ceiling is the level's top.
        player.transform.position = start + new Vector3(0, 1, 0);
        MeleeEnemy prefab = level.enemyPrefabs.OfType<MeleeEnemy>().First();
        // The enemy starts two units below the start point, three below the player, as a child of
        // the level.
        MeleeEnemy enemy = UnityEngine.Object.Instantiate(prefab, start - new Vector3(0, 2, 0), Quaternion.identity, level.transform);
        // It charges up at the player, who steps aside just before it arrives.
        while (enemy.transform.position.y < start.y - 0.5f) Engine.Frame();
        // The player moves one unit out on x and z, so the charge misses.
        player.transform.position = start + new Vector3(1, 1, 1);
        Frames(10);
        // The missed charge does no damage.
        Assert.Equal(10, player.health);

        Frames(150);
        Vector3 p = enemy.transform.position;
        // After 150 more frames the enemy must lie strictly inside the level's box, from 0 to
        // 6·size on each axis.
        Assert.True(p.x > 0 && p.y > 0 && p.z > 0 && p.x < 6 * level.size.x && p.y < 6 * level.size.y && p.z < 6 * level.size.z);
    }

    [Fact]
    public void RangedEnemyShootsAProjectileThatHurtsAndDisappears() {
        StartGame();
        RangedEnemy enemy = Spawn<RangedEnemy>(2);
        enemy.damageModifier = 1;
        // No projectile is alive within the first seventy frames.
        Frames(70);
        Assert.Empty(Live<Projectile>());
        for (int i = 0; i < 100 && Player.player.health == 10; i++) Engine.Frame();
        // With damage modifier 1, a projectile hit costs 2 health.
        Assert.Equal(10 - 2, Player.player.health);
        Engine.Frame();
        // The projectile is gone one frame after the hit.
        Assert.Empty(Live<Projectile>());
    }

    [Fact]
    public void EnemyShrinksWhenHitAndDropsOrbsOnDeath() {
        StartGame();
        MeleeEnemy enemy = Spawn<MeleeEnemy>(3);
        Engine.Frame();
        int enemies = Level.level.enemyCount;

        // A hit first squashes the enemy below scale 1. Ten frames later it has grown past 1.
        enemy.TakeDamage(1, Vector3.zero);
        Assert.True(enemy.transform.localScale.x < 1);
        Frames(10);
        Assert.True(enemy.transform.localScale.x > 1);

        // A second hit before the object is removed does not kill it again.
        Vector3 at = enemy.transform.position;
        enemy.TakeDamage(100, Vector3.zero);
        enemy.TakeDamage(100, Vector3.zero);
        Engine.Frame();
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(enemy == null);
        // The count is enemies − 1, not enemies − 2.
        Assert.Equal(enemies - 1, Level.level.enemyCount);
        // The orb count lies between minXP and maxXP − 1, so the upper bound is exclusive.
        Assert.InRange(Live<Experience>().Length, enemy.minXP, enemy.maxXP - 1);
        Assert.Single(Live<DeathExplosion>());
        Assert.Equal(at, Sound("deathSound").transform.position);
        // The player is unhurt here and no pickup is expected; HurtPlayerMakesEnemiesDropHealth
        // covers the hurt case.
        Assert.Empty(Live<HealthPickup>());
    }

    [Fact]
    public void OrbsFlyToThePlayerAndQueueALevel() {
        StartGame();
        Player player = Player.player;
        player.experience = 95;
        MeleeEnemy enemy = Spawn<MeleeEnemy>(3);
        Engine.Frame();
        enemy.TakeDamage(100, Vector3.zero);
        Engine.Frame();
        int orbs = Live<Experience>().Length;
        Frames(200);
        Assert.Empty(Live<Experience>());
        // Each orb adds 1 XP. Since 95 plus the orbs crosses 100 exactly once, one level is queued
        // and the next threshold becomes 174.
        Assert.Equal(95 + orbs, player.experience);
        Assert.Equal(1, player.levels);
        Assert.Equal(174, player.nextLevelXp);
        // The HUD shows the current level, with pending levels in parentheses.
        Assert.Equal("level: 0 (1!)", Texts()[2]);
    }

    [Fact]
    public void HealthPickupHealsUpToMaxHealth() {
        GameManager manager = StartGame();
        Player player = Player.player;
        // 5 damage leaves 5 of 10 health.
        player.TakeDamage(5);
        Frames(10);
        HealthPickup prefab = manager.levelPrefab.enemyPrefabs[0].healthPickupPrefab;
        UnityEngine.Object.Instantiate(prefab, player.transform.position, Quaternion.identity);
        Frames(2);
        // The default pickup heals 2, taking health from 5 to 7, and is consumed on pickup.
        Assert.Equal(7, player.health);
        Assert.Empty(Live<HealthPickup>());

        UnityEngine.Object.Instantiate(prefab, player.transform.position, Quaternion.identity).amount = 10;
        Frames(2);
        // An amount of 10 from 7 is capped at max health, 10.
        Assert.Equal(10, player.health);
    }

    [Fact]
    public void PlayerHurtShowsHealthByThresholdsAndIsBrieflyInvulnerable() {
        StartGame();
        Player player = Player.player;
        player.TakeDamage(4, Vector3.zero);
        // 4 damage from 10 leaves 6, which is still in the full-health colour band.
        Assert.Equal("health: 6/10", player.healthIndicator.text);
        Assert.Equal(GameSettings.fullHealthColor, player.healthIndicator.color);
        // A second hit in the same frame is ignored, so health stays at 6.
        player.TakeDamage(4, Vector3.zero);
        Assert.Equal(6, player.health);
        Engine.Frame();
        // The hit raises colorDrift on the glitch effect.
        Assert.True(player.mainAnalogGlitch.colorDrift > 0);

        Frames(10);
        // Once ten frames have passed, hits count again: 6 → 5 switches to the mid colour, and 5 →
        // 2 then switches to the low colour.
        player.TakeDamage(1, Vector3.zero);
        Assert.Equal(GameSettings.midHealthColor, player.healthIndicator.color);
        Frames(10);
        player.TakeDamage(3, Vector3.zero);
        Assert.Equal(GameSettings.lowHealthColor, player.healthIndicator.color);
        Frames(10);
        // Once the hit effect fades at low health, colorDrift reads 0.025.
        Assert.Equal(0.025f, player.mainAnalogGlitch.colorDrift);

        // Negative damage heals, capped at max health.
        player.TakeDamage(-20);
        Assert.Equal("health: 10/10", player.healthIndicator.text);
    }

    [Fact]
    public void ExitLeadsThroughLevelUpToTheNextFloor() {
        StartGame();
        Player player = Player.player;
        Level first = Level.level;
        // Enemies are removed and the count is zeroed, and 100 XP queues one level before the exit
        // is checked.
        foreach (Enemy enemy in Live<Enemy>()) UnityEngine.Object.Destroy(enemy.gameObject);
        first.enemyCount = 0;
        player.experience = 100;
        // Within three frames of the player stepping off the start, a single exit stands at the
        // start point and the player has been moved onto it.
        player.transform.position += new Vector3(1, 0, 0);
        Frames(3);
        Exit exit = Live<Exit>().Single();
        Assert.Equal(first.GetStart(), exit.transform.position);
        Assert.Equal(exit.transform.position, player.transform.position);

        // The floor switch lands between 95 and 105 frames later: floor is still 0 after 95 and 1
        // after ten more.
        Frames(95);
        Assert.Equal(0, GameManager.floor);
        Frames(10);
        Assert.Equal(1, GameManager.floor);
        // The player is hidden while the level-up screen shows.
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(new[] { "level up to level 1" }, Texts());

        Program.Click("HealthUp");
        Frames(2);
        // After the choice, the old level is destroyed and the same player object is reused and
        // reactivated.
        Assert.True(first == null);
        Assert.Same(player, Player.player);
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal(1, player.level);
        // HealthUp adds 1 to 3 max health and refills health to the new maximum.
        Assert.InRange(player.maxHealth, 11, 13);
        Assert.Equal(player.maxHealth, player.health);
        Assert.Equal(Level.level.GetStart(), player.transform.position);
    }

    [Fact]
    public void DeathShowsTheScreenAndRestartsOrReturnsToTheMenu() {
        GameManager manager = StartGame();
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured only around the death so its message can be checked, then
        // restored.
        Console.SetOut(log);
        Player.player.TakeDamage(10);
        Frames(2);
        Console.SetOut(output);
        Assert.Contains("Player died!", log.ToString());
        Assert.True(Player.player == null);
        string[] screen = Texts();
        // The headline is one line taken from GameOvers.txt.
        Assert.Contains(screen[0], File.ReadAllLines("GameOvers.txt"));
        Assert.StartsWith("floor 0 // time ", screen[1]);
        Assert.False(Sound("music").isPlaying);

        // R on the death screen restarts at floor 0 with full health.
        PressR();
        Frames(2);
        Assert.Empty(Live<DeathScreen>());
        Assert.Equal(0, GameManager.floor);
        Assert.True(Player.player != null);
        Assert.Equal("health: 10/10", Texts()[0]);
        // R restarts only a dead run.
        Level restarted = Level.level;
        PressR();
        Assert.Same(restarted, Level.level);

        Player.player.TakeDamage(10);
        Frames(2);
        // After a second death, the menu button brings the menu back and removes every level, and
        // R then does nothing.
        Program.Click("BackToMainMenu");
        Frames(2);
        Assert.True(manager.mainMenu.gameObject.activeSelf);
        Assert.Empty(Live<Level>());
        PressR();
        Assert.True(manager.mainMenu.gameObject.activeSelf);
        // Starting from the menu builds exactly one level without waiting for a frame.
        Program.Click("StartGame");
        Assert.Single(Live<Level>());
    }

    /// <summary>
    /// Holds R for exactly one frame so a single press is seen.
    /// </summary>
    static void PressR() {
        Input.Hold("R", true);
        Engine.Frame();
        Input.Hold("R", false);
    }

    [Fact]
    public void GallanixColorsHoldTheirDocumentedValues() {
        Assert.Equal(new Color(1, 0.5f, 0.5f), Colors.lightRed);
        Assert.Equal(new Color(0.5f, 0, 0), Colors.darkRed);
        Assert.Equal(new Color(0.25f, 0, 0), Colors.darkerRed);
        Assert.Equal(new Color(0.5f, 0.25f, 0.25f), Colors.desaturatedRed);
        // lightGrey is the same value as grey.
        Assert.Equal(Colors.grey, Colors.lightGrey);
        // The triad hues are compared to three decimal places.
        Assert.Equal(0.77f, Hue(Colors.GetLeftTriadColor(Color.HSVToRGB(0.1f, 1, 1))), 3);
        Assert.Equal(0.23f, Hue(Colors.GetRightTriadColor(Color.HSVToRGB(0.9f, 1, 1))), 3);
        Assert.Contains(Colors.GetRandomColor(), Colors.colors);
        // Neighbours in the hue sequence differ.
        Assert.NotEqual(Colors.lime, Colors.chartreuse);
        Assert.NotEqual(Colors.pink, Colors.crimson);
    }

    /// <summary>
    /// Extracts only the hue channel, in the 0 to 1 range, for the triad checks.
    /// </summary>
    static float Hue(Color c) {
        Color.RGBToHSV(c, out float h, out float s, out float v);
        return h;
    }

    [Fact]
    public void AudioManagerPlaysMusicAndClipsUntilReset() {
        // Mono clips at 44100 Hz: 44100 samples make one second of music and 22050 make half a
        // second of shot.
        AudioClip music = AudioClip.Create("music", 44100, 1, 44100, false);
        AudioClip shot = AudioClip.Create("shot", 22050, 1, 44100, false);
        AudioManager.musicVolume = 0.3f;
        AudioManager.sfxVolume = 0.6f;
        // Music loops at the music volume.
        AudioManager.PlayMusic(music);
        AudioSource musicSource = Sound("music");
        Assert.True(musicSource.isPlaying && musicSource.loop);
        Assert.Equal(0.3f, musicSource.volume);

        // With both flags set, the shot loops at the sfx volume, takes a pitch between 0.9 and
        // 1.1, and sits at the given position.
        AudioManager.PlayClip(shot, new Vector3(1, 2, 3), true, true);
        AudioSource looped = Sound("shot");
        Assert.True(looped.loop);
        Assert.Equal(0.6f, looped.volume);
        Assert.InRange(looped.pitch, 0.9f, 1.1f);
        Assert.Equal(new Vector3(1, 2, 3), looped.transform.position);
        // The default call plays once at pitch 1 and is removed within 30 frames, while the looped
        // source keeps playing.
        AudioManager.PlayClip(shot);
        AudioSource once = Sound("shot");
        Assert.Equal(1, once.pitch);
        Frames(30);
        Assert.True(once == null);
        Assert.True(looped.isPlaying);

        AudioManager.StopMusic();
        Assert.False(musicSource.isPlaying);
        AudioManager.PlayMusic(music);
        // Reset removes the looped clip source after a frame and stops the music that had been
        // restarted.
        AudioManager.Reset();
        Engine.Frame();
        Assert.True(looped == null);
        Assert.False(musicSource.isPlaying);
    }
}

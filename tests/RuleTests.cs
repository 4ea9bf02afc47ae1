/*
 * Checks the smaller rules under the game's jobs: which chunk cells a face opening clears, where
 * empty cells lie, how the level walk links chunks, XP thresholds, health drops, level-up screens
 * and floor scaling. It also covers the Nyx random helpers' seeding, bounds and edge cases.
 * Several tests reseed Nyx or replace its Random source, so results depend on that shared static
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Gallanix;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest {
    /// <summary>
    /// Builds a fresh scene on every call and generates one chunk from its chunk prefab.
    /// </summary>
    static Chunk NewChunk() {
        Chunk chunk = UnityEngine.Object.Instantiate(Scene.Build().levelPrefab.chunkPrefab);
        chunk.Generate();
        return chunk;
    }

    [Fact]
    public void ChunkExitSettersOpenOnlyTheInsideOfTheirFace() {
        // Each entry pairs an exit setter with a test for cells lying on that face of the 6×6×6
        // grid.
        var faces = new List<(Action<Chunk> open, Func<int, int, int, bool> onFace)> {
            (c => c.topExit = true, (x, y, z) => y == 5), (c => c.bottomExit = true, (x, y, z) => y == 0),
            (c => c.leftExit = true, (x, y, z) => x == 0), (c => c.rightExit = true, (x, y, z) => x == 5),
            (c => c.frontExit = true, (x, y, z) => z == 5), (c => c.backExit = true, (x, y, z) => z == 0),
        };
        foreach (var face in faces) {
            Chunk chunk = NewChunk();
            face.open(chunk);
            for (int x = 0; x < 6; x++)
                for (int y = 0; y < 6; y++)
                    for (int z = 0; z < 6; z++) {
                        int edges = new[] { x, y, z }.Count(i => i == 0 || i == 5);
                        // A cell is a wall when any coordinate is 0 or 5, and opening a face
                        // clears only cells touching that single face. With topExit, (2,5,3) has
                        // one edge coordinate and goes inactive, while (0,5,3) has two and stays.
                        bool expected = edges > 0 && !(edges == 1 && face.onFace(x, y, z));
                        Assert.Equal(expected, chunk.cells[x, y, z].isActive);
                        Assert.Equal(expected, chunk.cells[x, y, z].GetComponent<BoxCollider>().enabled);
                    }
        }
    }

    [Fact]
    public void GetEmptyCellPicksAnInactiveCellTwoIn() {
        Chunk chunk = NewChunk();
        for (int i = 0; i < 50; i++) {
            Cell cell = chunk.GetEmptyCell();
            Assert.False(cell.isActive);
            Vector3 at = cell.transform.localPosition;
            // Local positions 2 to 3 on every axis form the inner 2×2×2 block, away from every
            // wall.
            Assert.All(new[] { at.x, at.y, at.z }, v => Assert.InRange(v, 2, 3));
        }
    }

    [Fact]
    public void LevelWalkNeverOpensTheStartFloorAndExitsMatch() {
        GameManager manager = Scene.Build();
        for (int seed = 0; seed < 30; seed++) {
            Nyx.Initialize(seed);
            Level level = UnityEngine.Object.Instantiate(manager.levelPrefab);
            level.topBottomRoomConnectionChance = 0;
            level.Generate(0, 0, 1, 4);
            Chunk[] chunks = Live<Chunk>();
            // The chunk holding the start point never has a bottom exit, and the critical path
            // reaches layer 0.
            Assert.False(chunks.Single(c => c.center.transform.position.Equals(level.GetStart())).bottomExit);
            Assert.Contains(chunks, c => c.position.y == 0 && c.criticalPath);
            // Exits must agree across each shared face. Checking only the lower neighbours covers
            // every pair once.
            foreach (Chunk c in chunks) {
                IntVector3 p = c.position;
                if (p.x > 0) Assert.Equal(c.leftExit, level.GetChunk(new IntVector3(p.x - 1, p.y, p.z)).rightExit);
                if (p.y > 0) Assert.Equal(c.bottomExit, level.GetChunk(new IntVector3(p.x, p.y - 1, p.z)).topExit);
                if (p.z > 0) Assert.Equal(c.backExit, level.GetChunk(new IntVector3(p.x, p.y, p.z - 1)).frontExit);
            }
            // Destroying the level and running a frame clears its chunks, so the next seed's
            // Live<Chunk> sees only its own level.
            UnityEngine.Object.Destroy(level.gameObject);
            Engine.Frame();
        }
    }

    [Fact]
    public void ExperienceQueuesALevelPerThresholdPassed() {
        StartGame();
        Player player = Player.player;
        // 99 XP queues nothing, 100 queues one and moves the threshold to 174, and 300 gives three
        // pending levels in total.
        player.experience = 99;
        Assert.Equal(0, player.levels);
        player.experience = 100;
        Assert.Equal(1, player.levels);
        Assert.Equal(174, player.nextLevelXp);
        player.experience = 300;
        Assert.Equal(3, player.levels);
        Assert.Equal("level: 0 (3!)", player.levelIndicator.text);
    }

    [Fact]
    public void HurtPlayerMakesEnemiesDropHealth() {
        StartGame();
        // At health 1, with healthChance 1 on each of five kills, at least one pickup must drop.
        Player.player.health = 1;
        for (int i = 0; i < 5; i++) {
            MeleeEnemy enemy = Spawn<MeleeEnemy>(3);
            enemy.healthChance = 1;
            Engine.Frame();
            enemy.TakeDamage(100, Vector3.zero);
        }
        Assert.NotEmpty(Live<HealthPickup>());
    }

    [Fact]
    public void NextLevelShowsOneScreenPerPendingLevel() {
        GameManager manager = StartGame();
        Player player = Player.player;
        // Two pending levels give two screens in turn, each labelled with the level it leads to.
        player.levels = 2;
        manager.NextLevel();
        Engine.Frame();
        Assert.Equal(new[] { "level up to level 1" }, Texts());
        Program.Click("DamageUp");
        Frames(2);
        Assert.Equal(new[] { "level up to level 2" }, Texts());
        // DamageUp leaves damageModifier between 1 and 3.
        Assert.InRange(player.damageModifier, 1, 3);
        Program.Click("HealthUp");
        Frames(2);
        Assert.Equal(2, player.level);
        Assert.Equal(0, player.levels);
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal("level: 2", Texts()[2]);
    }

    [Fact]
    public void LoadLevelScalesEnemiesAndHeightWithTheFloor() {
        GameManager manager = StartGame();
        // Floor 4 followed by NextLevel gives a level five layers tall, with enemies at health 11
        // and modifier 1.
        GameManager.floor = 4;
        manager.NextLevel();
        Frames(2);
        Assert.Equal(5, Level.level.size.y);
        Enemy[] enemies = Live<Enemy>();
        Assert.NotEmpty(enemies);
        Assert.All(enemies, e => Assert.Equal(1, e.damageModifier));
        Assert.All(enemies, e => Assert.Equal(11, e.health));
    }

    [Fact]
    public void NyxRepeatsASeedAndKeepsItsBounds() {
        Nyx.Initialize(42);
        float[] first = Enumerable.Range(0, 5).Select(_ => Nyx.value).ToArray();
        Nyx.Initialize(42);
        // The same seed gives the same sequence.
        Assert.Equal(first, Enumerable.Range(0, 5).Select(_ => Nyx.value).ToArray());

        HashSet<int> ints = new HashSet<int>();
        float normals = 0, intNormals = 0;
        for (int i = 0; i < 2000; i++) {
            Assert.InRange(Nyx.value, 0, 0.99999f);
            float f = Nyx.Range(2f, 5f);
            Assert.True(f >= 2 && f < 5);
            // Integer Range excludes its maximum, so only 0, 1 and 2 appear.
            ints.Add(Nyx.Range(0, 3));
            Assert.True(Nyx.InsideCircle(3).magnitude <= 3);
            Assert.True(Nyx.InsideSphere(2).magnitude <= 2.0001f);
            normals += Nyx.Normal(10, 2);
            intNormals += Nyx.IntNormal(0, 5);
        }
        Assert.Equal(new HashSet<int> { 0, 1, 2 }, ints);
        // The Normal(10, 2) sample mean stays within 0.2 of 10.
        Assert.InRange(normals / 2000, 9.8f, 10.2f);
        // Floor pulls the integer mean half a step down.
        Assert.InRange(intNormals / 2000, -0.9f, -0.1f);
        // A spread of zero returns the mean unchanged.
        Assert.Equal(3, Nyx.IntNormal(3, 0));
        Assert.Contains(Nyx.Choice(new List<int> { 4, 5 }), new[] { 4, 5 });
        // An empty list throws ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => Nyx.Choice(new List<int>()));

        // A double that rounds to 1f as a float.
        Nyx.random = new TopRandom();
        // value stays below 1 even when the source returns almost 1, so Choice picks the last item
        // and Range(2, 5) gives 4.
        Assert.True(Nyx.value < 1);
        Assert.Equal(5, Nyx.Choice(new List<int> { 4, 5 }));
        Assert.Equal(4, Nyx.Range(2, 5));
        Assert.True(float.IsFinite(Nyx.Normal()));
    }

    class TopRandom : System.Random {
        /// <summary>
        /// Always returns just under 1.
        /// </summary>
        public override double NextDouble() { return 1 - 1e-12; }
    }

    [Fact]
    public void WeightedChoiceSkipsWeightZeroAndGivesNullWhenEmpty() {
        Material never = new Material(null), always = new Material(null);
        List<WeightedRandomObject> list = new List<WeightedRandomObject> {
            new WeightedRandomObject { value = never, weight = 0 },
            new WeightedRandomObject { value = always, weight = 3 },
        };
        // Weight 0 is never chosen across 100 draws.
        for (int i = 0; i < 100; i++) Assert.Same(always, Nyx.WeightedChoice(list));
        // An empty list gives null instead of throwing.
        Assert.Null(Nyx.WeightedChoice(new List<WeightedRandomObject>()));
    }
}

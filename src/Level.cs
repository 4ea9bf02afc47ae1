/*
 * Builds one floor as a grid of chunk rooms and tracks its enemies. Generate instantiates the grid
 * and carves a random-walk critical path from a start chunk on the top layer down to the bottom
 * layer. It then adds random extra connections and walks the connections breadth-first from the
 * start to spawn enemies. The walk uses currentChunk, lastChunk and the connectedTo lists, so
 * PlaceStartChunk must run first. Once the enemy count drops to zero or below, Update places an
 * exit at the chunk nearest the player.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using Gallanix;

public class Level : MonoBehaviour {
    /// <summary>
    /// Set by Generate; ranged enemies use it to parent their projectiles to the current level.
    /// </summary>
    public static Level level;

    /// <summary>
    /// These are per-chunk, per-direction probabilities for the extra connections added after the
    /// critical path. The side chance is rolled once per level, between the min and max.
    /// </summary>
    public float minSideRoomConnectionChance = 0.2f;
    public float maxSideRoomConnectionChance = 0.33f;
    public float topBottomRoomConnectionChance = 0.01f;

    /// <summary>
    /// enemyCount is raised once per spawned enemy in Generate and polled by Update; totalEnemies
    /// keeps the spawn total.
    /// </summary>
    public int enemyCount, totalEnemies;

    public Chunk chunkPrefab;
    /// <summary>
    /// x and z come from the inspector; Generate overwrites y with the requested height before
    /// allocating the map.
    /// </summary>
    public IntVector3 size;
    Chunk[,,] map;

    float sideRoomConnectionChance;
    public float minEnemyChance = 0.2f;
    public float maxEnemyChance = 0.33f;
    public float enemyChance;
    public Enemy[] enemyPrefabs;
    public Exit exitPrefab;
    Exit exit;
    public static Color color;

    /// <summary>
    /// These are grid indices, not world positions. currentChunk is the random walk's cursor, and
    /// lastChunk is the cell it left on the current pass.
    /// </summary>
    IntVector3 startChunk, lastChunk, exitChunk;
    IntVector3 currentChunk;

    /// <summary>
    /// Indexes the map directly, so a coordinate outside the grid throws IndexOutOfRangeException.
    /// </summary>
    public Chunk GetChunk(IntVector3 pos) { return map[pos.x, pos.y, pos.z]; }

    /// <summary>
    /// World position of the start chunk's centre; it is meaningful only after Generate has run
    /// PlaceStartChunk.
    /// </summary>
    public Vector3 GetStart() { return (GetChunk(startChunk)).center.transform.position; }

    void PlaceRoom(Dictionary<string, bool> exits, IntVector3 pos) {
        Chunk chunk = GetChunk(pos);

        if (exits.ContainsKey("top"))
            chunk.topExit = exits["top"];
        else if (exits.ContainsKey("bottom"))
            chunk.bottomExit = exits["bottom"];
        else if (exits.ContainsKey("left"))
            chunk.leftExit = exits["left"];
        else if (exits.ContainsKey("right"))
            chunk.rightExit = exits["right"];
        else if (exits.ContainsKey("front"))
            chunk.frontExit = exits["front"];
        else if (exits.ContainsKey("back"))
            chunk.backExit = exits["back"];
    }

    /// <summary>
    /// Scans every chunk for the centre closest to the player's last recorded position. The exit is
    /// parented to the level so it is destroyed with it.
    /// </summary>
    public void MakeExit() {
        Chunk nearestChunk = null;
        float minDistance = float.MaxValue;

        for (int x = 0; x < size.x; x++)
            for (int y = 0; y < size.y; y++)
                for (int z = 0; z < size.z; z++) {
                    float distance = Vector3.Distance(map[x, y, z].center.transform.position, Player.position);
                    if (distance < minDistance) {
                        nearestChunk = map[x, y, z];
                        minDistance = distance;
                    }
                }
        
        exit = Instantiate(exitPrefab, nearestChunk.center.transform.position, Quaternion.identity, transform);
    }

    void Update() {
        // With no enemies spawned, the exit appears on the first frame; while it exists, no second
        // one is made.
        if (enemyCount <= 0 && exit == null)
            MakeExit();
    }

    public void Generate(float enemyHealthModifier, float enemyDamageModifier, int maxEnemiesPerRoom, int levelHeight) {
        size.y = levelHeight;

        level = this;

        map = new Chunk[size.x, size.y, size.z];

        color = GameSettings.levelColor;
        enemyChance = Nyx.Range(minEnemyChance, maxEnemyChance);
        sideRoomConnectionChance = Nyx.Range(minSideRoomConnectionChance, maxSideRoomConnectionChance);

        for (int x = 0; x < size.x; x++)
            for (int y = 0; y < size.y; y++)
                for (int z = 0; z < size.z; z++) {
                    // Chunks sit edge to edge at index times prefab size on each axis, so with a
                    // 10×8×10 prefab, chunk (2, 1, 0) lands at (20, 8, 0). Parenting them to the
                    // level lets one Destroy remove the whole floor.
                    map[x, y, z] = Instantiate(chunkPrefab,
                        new Vector3(x * chunkPrefab.size.x, y * chunkPrefab.size.y, z * chunkPrefab.size.z),
                        Quaternion.identity,
                        transform);
                    map[x, y, z].gameObject.name = string.Format("Chunk ({0}, {1}, {2})", x, y, z);
                    map[x, y, z].material.color = color;
                    map[x, y, z].position = new IntVector3(x, y, z);
                    map[x, y, z].Generate();
                }
        
        PlaceStartChunk();

        bool done = false;
        // At most 100 passes, skipped ones included. If they run out before the walk leaves the
        // bottom layer, done stays false and exitChunk keeps its earlier value.
        int runs = 100;
        while (!done && runs > 0) {
            runs--;
            if (currentChunk.y >= 0) {
                // Values 1–2 step left, 3–4 right, 5–6 back, 7–8 front and 9 straight down; any
                // other value moves nothing this pass.
                int rn = Nyx.Range(1, 10);
                lastChunk = currentChunk;

                if (rn == 1 || rn == 2) {
                    // left
                    if (currentChunk.x - 1 < 0) {
                        // Stepping sideways off the grid drops one layer instead, at the same
                        // edge. The start chunk never descends, so the walk must first step
                        // sideways away from it.
                        if (currentChunk == startChunk) continue;
                        // No bottom exit is cut on layer 0; leaving that layer sends y to -1,
                        // which ends the walk.
                        if (currentChunk.y > 0) GetChunk(currentChunk).bottomExit = true;
                        currentChunk.x = 0; currentChunk.y -= 1;
                    } else {
                        GetChunk(currentChunk).leftExit = true;
                        currentChunk.x--;
                        GetChunk(currentChunk).rightExit = true;
                    }
                    // Links are recorded only when the walk stays on the grid, so the final drop
                    // below layer 0 adds none.
                    if (lastChunk.y >= 0 && currentChunk.y >= 0)
                        GetChunk(lastChunk).connectedTo.Add(GetChunk(currentChunk));
                } else if (rn == 3 || rn == 4) {
                    // right
                    if (currentChunk.x + 1 > size.x - 1) {
                        if (currentChunk == startChunk) continue;
                        if (currentChunk.y > 0) GetChunk(currentChunk).bottomExit = true;
                        currentChunk.x = size.x - 1; currentChunk.y -= 1;
                    } else {
                        GetChunk(currentChunk).rightExit = true;
                        currentChunk.x++;
                        GetChunk(currentChunk).leftExit = true;
                    }
                    if (lastChunk.y >= 0 && currentChunk.y >= 0)
                        GetChunk(lastChunk).connectedTo.Add(GetChunk(currentChunk));
                } else if (rn == 5 || rn == 6) {
                    // back
                    if (currentChunk.z - 1 < 0) {
                        if (currentChunk == startChunk) continue;
                        if (currentChunk.y > 0) GetChunk(currentChunk).bottomExit = true;
                        currentChunk.z = 0; currentChunk.y -= 1;
                    } else {
                        GetChunk(currentChunk).backExit = true;
                        currentChunk.z--;
                        GetChunk(currentChunk).frontExit = true;
                    }
                    if (lastChunk.y >= 0 && currentChunk.y >= 0)
                        GetChunk(lastChunk).connectedTo.Add(GetChunk(currentChunk));
                } else if (rn == 7 || rn == 8) {
                    // front
                    if (currentChunk.z + 1 > size.z - 1) {
                        if (currentChunk == startChunk) continue;
                        if (currentChunk.y > 0) GetChunk(currentChunk).bottomExit = true;
                        currentChunk.z = size.z - 1; currentChunk.y -= 1;
                    } else {
                        GetChunk(currentChunk).frontExit = true;
                        currentChunk.z++;
                        GetChunk(currentChunk).backExit = true;
                    }
                    if (lastChunk.y >= 0 && currentChunk.y >= 0)
                        GetChunk(lastChunk).connectedTo.Add(GetChunk(currentChunk));
                } else if (rn == 9) {
                    // bottom
                    if (currentChunk == startChunk) continue;
                    if (currentChunk.y > 0) GetChunk(currentChunk).bottomExit = true;
                    currentChunk.y--;
                    if (lastChunk.y >= 0 && currentChunk.y >= 0)
                        GetChunk(lastChunk).connectedTo.Add(GetChunk(currentChunk));
                }
                
                // Every cell the walk reaches is marked, including cells it revisits.
                if (currentChunk.y >= 0)
                    GetChunk(currentChunk).criticalPath = true;
            }

            // A y of -1 means the walk dropped out of layer 0. Stepping back up restores that last
            // bottom-layer cell, which becomes the exit chunk.
            if (currentChunk.y < 0) {
                done = true;
                currentChunk.y++;
                GetChunk(currentChunk).criticalPath = true;
                exitChunk = currentChunk;
            }

            // When the chunk left this pass has a bottom exit, the chunk now current gets a top
            // exit, so a drop lands in an opening.
            if (GetChunk(lastChunk).bottomExit) GetChunk(currentChunk).topExit = true;
        }
        
        // continue making rooms
        for (int x = 0; x < size.x; x++)
            for (int y = 0; y < size.y; y++)
                for (int z = 0; z < size.z; z++) {
                    bool topExit = false;
                    bool bottomExit = false;
                    bool leftExit = false;
                    bool rightExit = false;
                    bool frontExit = false;
                    bool backExit = false;
                    int exitcount = 0;

                    // Never links up into the start chunk nor down from it, keeping its bottom closed.
                    if (Nyx.value < topBottomRoomConnectionChance && y < size.y - 1 && new IntVector3(x, y + 1, z) != startChunk) {
                        topExit = true;
                        exitcount++;
                    }
                    if (Nyx.value < topBottomRoomConnectionChance && y > 0 && new IntVector3(x, y, z) != startChunk) {
                        bottomExit = true;
                        exitcount++;
                    }
                    // Each side roll also checks the grid bound, so a chunk on the x = 0 face
                    // never opens left.
                    if (Nyx.value < sideRoomConnectionChance && x > 0) {
                        leftExit = true;
                        exitcount++;
                    }
                    if (Nyx.value < sideRoomConnectionChance && x < size.x - 1) {
                        rightExit = true;
                        exitcount++;
                    }
                    if (Nyx.value < sideRoomConnectionChance && z > 0) {
                        backExit = true;
                        exitcount++;
                    }
                    if (Nyx.value < sideRoomConnectionChance && z < size.z - 1) {
                        frontExit = true;
                        exitcount++;
                    }

                    // A single rolled exit is discarded and zero changes nothing, so only chunks
                    // rolling two or more gain extra openings. Each opening is mirrored on the
                    // neighbour.
                    if (exitcount != 1) {
                        if (topExit) {
                            map[x, y, z].topExit = true;
                            map[x, y, z].AddConnection(map[x, y + 1, z]);
                            map[x, y + 1, z].bottomExit = true;
                        }
                        if (bottomExit) {
                            map[x, y, z].bottomExit = true;
                            map[x, y, z].AddConnection(map[x, y - 1, z]);
                            map[x, y - 1, z].topExit = true;
                        }
                        if (leftExit) {
                            map[x, y, z].leftExit = true;
                            map[x, y, z].AddConnection(map[x - 1, y, z]);
                            map[x - 1, y, z].rightExit = true;
                        }
                        if (rightExit) {
                            map[x, y, z].rightExit = true;
                            map[x, y, z].AddConnection(map[x + 1, y, z]);
                            map[x + 1, y, z].leftExit = true;
                        }
                        if (backExit) {
                            map[x, y, z].backExit = true;
                            map[x, y, z].AddConnection(map[x, y, z - 1]);
                            map[x, y, z - 1].frontExit = true;
                        }
                        if (frontExit) {
                            map[x, y, z].frontExit = true;
                            map[x, y, z].AddConnection(map[x, y, z + 1]);
                            map[x, y, z + 1].backExit = true;
                        }
                    }
                }

        // enemies
        List<Chunk> visited = new List<Chunk>();
        // Breadth-first search from the start chunk over connectedTo, capped at 70 dequeues.
        // Contains checks on both the queue and the visited list stop a chunk from being queued
        // twice.
        Queue<Chunk> queue = new Queue<Chunk>();
        queue.Enqueue(GetChunk(startChunk));

        int runs2 = 70;
        while (queue.Count > 0 && runs2 > 0) {
            runs2--;
            Chunk next = queue.Dequeue();
            visited.Add(next);

            if (next != null && next.connectedTo != null)
                foreach (Chunk chunk in next.connectedTo)
                    if (chunk != null && !queue.Contains(chunk) && !visited.Contains(chunk))
                        queue.Enqueue(chunk);
        }
        foreach (Chunk chunk in visited) {
            // Physics.Linecast returns true when some collider lies on the segment. So enemies go
            // only into reached rooms whose centre is cut off from the start centre, and the start
            // room itself never gets any.
            if (chunk.position != startChunk && Physics.Linecast(chunk.center.transform.position, GetChunk(startChunk).center.transform.position))
                for (int i = 0; i < maxEnemiesPerRoom; i++) {
                    // Spawns maxEnemiesPerRoom enemies per qualifying room, each a random prefab
                    // at an empty cell; floor 0 settings give one per room.
                    Enemy temp = Instantiate(Nyx.Choice(enemyPrefabs), chunk.GetEmptyCell().transform.position, Quaternion.identity, transform);
                    // Health is added to the prefab's max health, which Start copies into health;
                    // damage modifier replaces it.
                    temp.maxHealth += enemyHealthModifier;
                    temp.damageModifier = enemyDamageModifier;
                    enemyCount++;
                }
        }
        // Snapshot of the spawn total, taken before any enemy dies.
        totalEnemies = enemyCount;
    }

    void PlaceStartChunk() {
        // Picks a random x and z on the top layer. It also sets the walk's cursor, so it must run
        // before the critical-path loop.
        startChunk = currentChunk = new IntVector3(Nyx.Range(0, size.x), size.y - 1, Nyx.Range(0, size.z));
        GetChunk(startChunk).criticalPath = true;
    }
}

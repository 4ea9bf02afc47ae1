/*
 * Holds the shared colour palette as static fields, so level generation, health text and enemy
 * projectiles all read one set of values. Changing a field at runtime affects every later reader.
 */
using UnityEngine;
using Gallanix;

public class GameSettings : MonoBehaviour {
    public static Color playerColor = Colors.green,
    levelColor = Colors.darkCyan,
    enemyColor = Colors.red,
    deadEnemyColor = Colors.darkRed,
    fullHealthColor = Colors.green,
    midHealthColor = Colors.yellow,
    lowHealthColor = Colors.red,
    disabledExitColor = Colors.red,
    shopColor = Colors.amber,
    startChunkColor = Colors.green,
    enemyIndicatorColor = Colors.red,
    exitColor = Colors.red,
    xpColor = Colors.green,
    enemyProjectileColor = Colors.red,
    healthPickupColor = Colors.green;
}

/*
 * Runs the game loop as a scene singleton. StartGame resets the floor and music and builds a
 * level. NextLevel tears the level down and runs the level-up coroutine before building the next
 * one. BackToMainMenu destroys both the level and the player. The static floor and time values
 * feed the player's on-screen text.
 */
using UnityEngine;
using Kino;
using System.Collections.Generic;
using System.Collections;

public class GameManager : MonoBehaviour {
    public static int floor = 1;
    public static float time;
    public static GameManager manager;

    public bool dead;

    public Camera loadingScreen;
    Camera loading;
    public LevelUpScreen levelUpScreenPrefab;
    public AudioClip music;
    public MainMenu mainMenu;

    public Level levelPrefab;
    Level level;
    public Player playerPrefab;
    Player player;

    private void Start() {
        manager = this;
    }

    private void Update() {
        // A restart keeps the current player object, and LoadLevel then moves it to the new start
        // chunk.
        if(Input.GetKey(KeyCode.R) && dead) {
            print("Restart game!");
            Destroy(level.gameObject);
            StartGame();
        }
        time += Time.deltaTime;
    }

    public void BackToMainMenu() {
        mainMenu.gameObject.SetActive(true);
        dead = false;
        Destroy(level.gameObject);
        Destroy(player.gameObject);
    }

    public void StartGame() {
        floor = 0;
        dead = false;
        mainMenu.gameObject.SetActive(false);
        AudioManager.Reset();
        AudioManager.PlayMusic(music);
        LoadLevel();
    }

    public void NextLevel() {
        floor++;
        player.gameObject.SetActive(false);
        Destroy(level.gameObject);
        StartCoroutine(LevelUp());
    }

    IEnumerator LevelUp() {
        // Shows one screen per pending level, in sequence. Each screen waits until a choice sets
        // chosen, freeing the cursor again every frame, and player.levels drops by one per choice.
        while (player.levels > 0) {
            LevelUpScreen screen = Instantiate(levelUpScreenPrefab);
            screen.player = player;
            while (!screen.chosen) {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                yield return null;
            }
            Destroy(screen.gameObject);
            player.levels--;
        }
        LoadLevel();
    }
    
    public void LoadLevel() {
        loading = Instantiate(loadingScreen);
        level = Instantiate(levelPrefab);
        // Difficulty rises in steps with floor: floor 12 gives health and damage modifiers of 3
        // and 3, four enemies per room (the cap) and a height of seven layers.
        level.Generate(Mathf.Floor(0.33f * floor), Mathf.Floor(0.25f * floor),
            Mathf.FloorToInt(Mathf.Clamp(0.33f * floor + 1, 0, 4)),
            Mathf.FloorToInt(Mathf.Clamp(0.25f * floor + 4, 0, 8)));

        // A player destroyed by BackToMainMenu compares equal to null under Unity's overloaded
        // operator, so a fresh one is instantiated.
        if (player != null) {
            player.transform.position = level.GetStart();
            player.transform.rotation = Quaternion.identity;
        } else {
            player = Instantiate(playerPrefab, level.GetStart(), Quaternion.identity);
        }
        player.gameObject.SetActive(true);
        Destroy(loading.gameObject);
    }
}

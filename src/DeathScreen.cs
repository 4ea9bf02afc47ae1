using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Gallanix;

/// <summary>
/// Game-over screen: picks a random message from every non-empty line of the text assets and shows
/// the floor and time reached.
/// </summary>
public class DeathScreen : MonoBehaviour {

	public Text gameOverMessage;
	public Text scoreMessage;

	public TextAsset[] gameOvers;

    void Start() {
        List<string> gameOversConcat = new List<string>();
        foreach(TextAsset asset in gameOvers)
            gameOversConcat.AddRange(asset.text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        gameOverMessage.text = Nyx.Choice(gameOversConcat);
        // Marks the player as dead before the score text is built.
        GameManager.manager.dead = true;
        scoreMessage.text = string.Format("floor {0} // time {1}", GameManager.floor, GameManager.time);
        AudioManager.StopMusic();
    }

    public void Quit() {
        Application.Quit();
    }

    public void BackToMainMenu() {
        Destroy(this.gameObject);
        GameManager.manager.BackToMainMenu();
    }

    void Update(){
        // Set again every frame for as long as the screen exists, so the cursor stays free and
        // visible.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // R only removes this screen; it changes nothing else itself.
        if(Input.GetKey(KeyCode.R))	Destroy(this.gameObject);
    }
}

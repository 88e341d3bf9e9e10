/*
 * Runs the menu, settings and high-score entry buttons. On load it restores the saved character
 * choice into the shared PlayerStats.chosenSprite. PlayGame resets the static run stats before
 * loading the game scene. The sprite setters write the choice to PlayerPrefs so it survives
 * restarts. NewEntryPrompt passes the typed name and PlayerStats.score to HighScoresV2.AddEntry.
 * Scenes are loaded by build index, so 0 and 1 depend on the build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class ButtonPressed : MonoBehaviour
{

    public Sprite prisoner;
    public Sprite scientist;
    void Awake()
    {
        // Any stored value other than 1 selects the scientist, including the 0 that GetInt returns
        // when the key was never set.
        if (PlayerPrefs.GetInt("sprite") == 1)
        {
            PlayerStats.chosenSprite = prisoner;
        }
        else
        {
            PlayerStats.chosenSprite = scientist;
        }
    }
    public void backToMenu() // returns to main menu
    {
        SceneManager.LoadScene(0);
    }

    public void PlayGame() // goes to the game itself and sets player stat defaults
    {
        // Static fields keep their values across scene loads, so each new run must overwrite the
        // previous run's values here before scene 1 starts.
        Shooting.maxAmmo = 10;
        PlayerStats.currency = 0;
        PlayerStats.score = 0;
        CharacterHealth.currentHealth = 4;
        PlayerStats.floorNumber = 1;
        PlayerStats.enemiesDefeated = 0;
        SceneManager.LoadScene(1);
    }


    public void Quit()
    {
        Debug.Log("quit");
        Application.Quit();
    }

    public void setPrisoner()// chooses prisoner on settings menu
    {
        PlayerStats.chosenSprite = prisoner;
        PlayerPrefs.SetInt("sprite", 1);
    }

    public void setScientist() // choose scientist on settings menu
    {
        PlayerStats.chosenSprite = scientist;
        PlayerPrefs.SetInt("sprite", 2);
    }

    public void NewEntryPrompt() // on submit button in case of new highscore
    {
        var inputField = GameObject.Find("nameInput"); // finds inputfield
        // The name is rejected if it is empty or still equals the placeholder text; otherwise it
        // is upper-cased before saving.
        if (inputField.GetComponent<TMP_InputField>().text == "Input Name(5 chars max)" || inputField.GetComponent<TMP_InputField>().text == "") // differentiates between empty or default name
        {
            // The coroutine is started by its name as a string, so the method below must keep the
            // name errorMsg.
            StartCoroutine("errorMsg");
        }
        else // adds entry
        {
            var logic = GameObject.Find("hsLogic");
            logic.GetComponent<HighScoresV2>().AddEntry(inputField.GetComponent<TMP_InputField>().text.ToUpper(), PlayerStats.score);
            var prompt = GameObject.Find("newEntryPrompt");
            prompt.SetActive(false);
        }
    }
    IEnumerator errorMsg()
    {

        var submitButton = GameObject.Find("submitScore");
        submitButton.transform.Find("Text").GetComponent<TMP_Text>().text = "Enter a Name!";
        // The warning stays on the button for two seconds, then the label goes back to its normal
        // text.
        yield return new WaitForSeconds(2);
        submitButton.transform.Find("Text").GetComponent<TMP_Text>().text = "Submit Score";
    }
}

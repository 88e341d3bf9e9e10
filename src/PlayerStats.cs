using UnityEngine;
using TMPro;


/// <summary>
/// Run data is static so it survives scene loads between floor, shop and end scenes;
/// ButtonPressed.PlayGame resets it.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    public TMP_Text currencyUI;
    public TMP_Text scoreUI;
    public TMP_Text floorUI;
    public static int enemiesDefeated;
    public static int currency;
    public static int score;
    public static int floorNumber;
    public static Sprite chosenSprite;


    void Start()
    {
        // chosenSprite is set by ButtonPressed, so a scene holding that script must load before
        // this one.
        GetComponent<SpriteRenderer>().sprite = chosenSprite; // chooses sprite to have on according to settings choice
        GetComponent<SpriteRenderer>().sortingOrder = 2;

        floorUI.text = "Floor Number:" + floorNumber.ToString(); // canvas text of floor
        scoreUI.text = "Score " + score.ToString(); // score
        currencyUI.text = currency.ToString(); // amount of currency
    }


    public void updtCurrency(int amount) // updts canvas
    {
        currencyUI.text = amount.ToString();
    }

    public void updtScore(int amount) // updts canvas
    {
        scoreUI.text = "Score:" + amount.ToString();
    }
}

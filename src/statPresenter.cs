/*
 * Fills the end screen's texts from the static run totals in PlayerStats, which still hold the
 * last run's values because static fields survive scene loads.
 */
using UnityEngine;
using TMPro;

public class statPresenter : MonoBehaviour
{
    public TMP_Text endscore;
    public TMP_Text endEnemiesDef;
    public TMP_Text endFloorNum;
    // Start is called before the first frame update
    void Start()
    {
        endscore.text = "Total Score:" + PlayerStats.score.ToString();
        endEnemiesDef.text = "Total Enemies defteated:" + PlayerStats.enemiesDefeated.ToString();
        endFloorNum.text = "Floor reached:" + PlayerStats.floorNumber.ToString();
    }


}

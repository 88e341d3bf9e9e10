/*
 * Shows a five-place high-score table stored in PlayerPrefs under the keys "highscore" plus a
 * place number and "highscoreName" plus a place number. Each row is built by cloning a hidden
 * template. On load, the entry prompt is shown when the current PlayerStats.score at least ties
 * fifth place. AddEntry then inserts the score, shifts the lower places down and rebuilds every
 * row.
 */
using UnityEngine;
using TMPro;

public class HighScoresV2 : MonoBehaviour
{
    private Transform entryContainer;
    private Transform entryTemplate;
    public GameObject entryPrompt;

    private void Awake()
    {
        //refers to canvas
        entryContainer = transform.Find("HSEntryContainer");
        entryTemplate = entryContainer.Find("HSEntryTemplate");
        // The template itself stays hidden; only its clones are shown, each one activated at the
        // end of spawnHS.
        entryTemplate.gameObject.SetActive(false);
        //allocates highscores to canvas
        for (int i = 1; i <= 5; ++i)
        {
            spawnHS(i);
        }

        // Unset places read as 0, so when the table is empty any score, even 0, qualifies.
        if(PlayerStats.score >= PlayerPrefs.GetInt("highscore" + 5)) // if player score is greater (or equal) to last highscore place
        {
            entryPrompt.SetActive(true); // activates submit button
        }
    }

    public void AddEntry(string name, int score)
    {
        for (int i = 1; i <= 5; ++i)
        {
            // Because the test is >=, a tying score goes above the existing entry; a score that
            // beats no place is not stored.
            if (score >= PlayerPrefs.GetInt("highscore" + i)) // if player score is greater than any position in hs, the rest move one position down the hierarchy
            {
                if (i != 5)
                {
                    // Places are copied from the bottom up so each one is read before it is
                    // overwritten. For example, inserting at place 2 copies 4 to 5, then 3 to 4,
                    // then 2 to 3, and the old fifth entry is dropped.
                    for (int j = 5; j > i; --j)
                    {
                        PlayerPrefs.SetInt("highscore" + j, PlayerPrefs.GetInt("highscore" + (j - 1)));
                        PlayerPrefs.SetString("highscoreName" + j, PlayerPrefs.GetString("highscoreName" + (j - 1)));
                    }
                }

                PlayerPrefs.SetInt("highscore" + i, score);
                PlayerPrefs.SetString("highscoreName" + i, name);
                break;
            }
        }

        deleteEntries(); // tidies up
        for (int i = 1; i <= 5; ++i)
        {
            spawnHS(i); // readds all the entries
        }
    }
        private void spawnHS(int position)
        {

            float templateHeight = 35.0f;
            Transform entryTransform = Instantiate(entryTemplate, entryContainer);
            entryTransform.tag = "HSEntry";
            RectTransform entryRectTransform = entryTransform.GetComponent<RectTransform>();
            // Rows are stacked downward 35 units apart, so place 1 sits at y = -35 and place 5 at
            // y = -175.
            entryRectTransform.anchoredPosition = new Vector2(0, -templateHeight * position);
            entryTransform.Find("posEntry").GetComponent<TMP_Text>().text = position.ToString();
            entryTransform.Find("posEntry").GetComponent<TMP_Text>().enabled = true;

            entryTransform.Find("scoreEntry").GetComponent<TMP_Text>().text = PlayerPrefs.GetInt("highscore" + position).ToString();
            entryTransform.Find("scoreEntry").GetComponent<TMP_Text>().enabled = true;

            entryTransform.Find("nameEntry").GetComponent<TMP_Text>().text = PlayerPrefs.GetString("highscoreName" + position);
            entryTransform.Find("nameEntry").GetComponent<TMP_Text>().enabled = true;

            entryTransform.gameObject.SetActive(true);
        }
    private void deleteEntries() // deletes elements of the highscore canvas when being updated
    {
        foreach(Transform child in entryContainer)
        {
            Destroy(child.gameObject);
        }
    }
}

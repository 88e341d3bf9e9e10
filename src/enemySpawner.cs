using UnityEngine;

public class enemySpawner : MonoBehaviour
{
    public GameObject meleeEnemy;
    public GameObject rangedEnemy;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 3);
        // Upper bound is exclusive for ints, so only 0 or 1 occur, an even split of melee and
        // ranged.
        int randomNumber = Random.Range(0, 2);

        switch (randomNumber) // spawns a random prefab
        {
            case 0:
                Instantiate(meleeEnemy, transform.position, Quaternion.identity);
                break;
            case 1:
                Instantiate(rangedEnemy, transform.position, Quaternion.identity);
                break;
        }
    }

}

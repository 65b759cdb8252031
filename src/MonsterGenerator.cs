/*
 * Spawns a monster at the fire object's position every spawnSpeed seconds, starting four seconds
 * after Start.
 */
using UnityEngine;

public class MonsterGenerator : MonoBehaviour
{
    public GameObject monster;
    public GameObject fire;
    public float spawnSpeed;

    
    void Start()
    {
        InvokeRepeating("GenerateMonster", 4.0f, spawnSpeed);
    }

    void GenerateMonster()
    {
        Instantiate(monster, fire.transform.position, Quaternion.identity);
    }
}

/*
 * Holds monster counters, scores, coins and the tank definitions in one shared asset that scene
 * scripts read and write directly.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MainVar", menuName = "MainVar")]
public class MainVar : ScriptableObject
{
    public int MonsterKilled;
    public int MonsterCount;
    public int MonsterMax;
    public int Score;
    public int BestScore;
    public int coins;

    public TankScriptable[] TankList; 

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

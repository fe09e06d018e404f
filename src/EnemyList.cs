/*
 * Copies the killed state between a list of CardEnemy objects and a parallel bool list, matched by
 * index, in either direction.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyList : MonoBehaviour
{
    public List<GameObject> cardEnemy = new List<GameObject>();
    public List<bool> killList = new List<bool>();


    public void Set()
    {
        // If the two lists differ in length, Set does nothing.
        if (cardEnemy.Count == killList.Count)
        {
            for (int i = 0; i < cardEnemy.Count; i++)
            {
                cardEnemy[i].GetComponent<CardEnemy>().kill = killList[i];
            }
        }
    }

    public void Get()
    {
        // killList must be at least as long as cardEnemy, or the indexer throws.
        for (int i = 0; i < cardEnemy.Count; i++)
        {
            killList[i] = cardEnemy[i].GetComponent<CardEnemy>().kill;
        }
    }
}

/*
 * Tags an object with an enemy type and adds no behaviour.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public Constants.EnemyType enemyType;
}

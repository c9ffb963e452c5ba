/*
 * Singleton holding the two player objects, filled in by each player's register script.
 */
using UnityEngine;

public class PlayerManager : Singleton<PlayerManager>
{
    public GameObject Player1;
    public GameObject Player2;
}

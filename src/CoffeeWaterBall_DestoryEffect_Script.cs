/*
 * Removes its own game object when DestoryBall is called by name.
 */
using UnityEngine;

public class CoffeeWaterBall_DestoryEffect_Script : MonoBehaviour
{
    private void DestoryBall()
    {
        Destroy(this.gameObject);
    }
}

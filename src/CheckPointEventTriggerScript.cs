/*
 * Checkpoint trigger that, when its item is taken, saves its own position, ID, camera area and
 * music index to PlayerPrefs. It then freezes the player's controller, plays one of two eat states
 * at random and refills health.
 */
using SolratroAdventure;
using UnityEngine;

public class CheckPointEventTriggerScript : ItemScript
{

    public string checkPointID;

    public bool setCameraArea = false;
    /// <summary>
    /// Saved as x=top, y=bottom, z=left, w=right, and saved whether or not setCameraArea is set.
    /// </summary>
    public Vector4 targetCameraArea;
    [SerializeField] private int defaultBackgroundMusicIndex;

    private void OnTriggerExit2D(Collider2D collision)
    {
        BaseExit2D(collision);
    }

    private void SavePoint(GameObject Character)
    {
        print("存档中...");
        // The respawn point is this checkpoint's world position, not the character's.
        PlayerPrefs.SetFloat("SceneRelifePositionX", this.gameObject.transform.position.x);
        PlayerPrefs.SetFloat("SceneRelifePositionY", this.gameObject.transform.position.y);
        PlayerPrefs.SetFloat("SceneRelifePositionZ", this.gameObject.transform.position.z);
        PlayerPrefs.SetString("ScenecheckPointName", checkPointID);
        PlayerPrefs.SetFloat("SceneRelifeCameraAreaTop", targetCameraArea.x);
        PlayerPrefs.SetFloat("SceneRelifeCameraAreaBottom", targetCameraArea.y);
        PlayerPrefs.SetFloat("SceneRelifeCameraAreaLeft", targetCameraArea.z);
        PlayerPrefs.SetFloat("SceneRelifeCameraAreaRight", targetCameraArea.w);
        // Input is switched off here, and nothing in this class switches it back on.
        Character.GetComponent<SolratroAdventure.CharacterController>().ControllerEnable = false;
        // Integer Random.Range excludes the upper bound, so this yields 0 or 1, an even split
        // between Eat_A1 and Eat_B1.
        if (Random.Range(0, 2) == 0)
        {
            Character.GetComponent<SolratroAdventure.Character>().MovementState = CharacterStates.MovementStates.Eat_A1;
        }
        else
        {
            Character.GetComponent<SolratroAdventure.Character>().MovementState = CharacterStates.MovementStates.Eat_B1;
        }
        RecoverAllHP(Character);
        PlayerPrefs.SetInt("DefaultBackgroundMusic", defaultBackgroundMusicIndex);

    }
    private void RecoverAllHP(GameObject gameObject)
    {
        // 玩家恢复所有HP
        gameObject.GetComponent<Character>().HealthPoint = gameObject.GetComponent<Character>().MaxHealthPoint;
    }

    public override void GetItem(GameObject Character)
    {
        SavePoint(Character);
    }
}

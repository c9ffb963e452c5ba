/*
 * Restores the camera and the room doors for a checkpoint after a scene loads. Start runs
 * LoadInformation, which reads the checkpoint scene name and zeroes the camera's follow smoothness
 * so the camera snaps into place. After 0.05 it applies the saved camera bounds and closes doors,
 * and after a further 0.16 it restores the original smoothness.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class InitializationScenes_D_1_LoadScript : MonoBehaviour
{
    public GameObject[] doors;
    public GameObject targetCamera;

    [SerializeField] private string sceneName;

    private void Start()
    {
        StartCoroutine(LoadInformation());
    }

    /// <summary>
    /// Deactivates every door except the one at index number; -1, or any index outside the array,
    /// deactivates them all.
    /// </summary>
    void ClosedRoom(int number)
    {
        print("房间编号：" + number);
        for (int i = 0; i < doors.Length; i++)
        {
            if (i != number)
            {
                doors[i].SetActive(false);
            }
        }
    }

    System.Collections.IEnumerator LoadInformation()
    {
        // GetString returns an empty string when no checkpoint was saved, which sends the callback
        // below to the no-room branch.
        yield return sceneName = PlayerPrefs.GetString("ScenecheckPointName");

        // Saved so that the 0.16 callback can put the original smoothness back.
        Vector2 cameraSmoothness =
            new Vector2(targetCamera.GetComponent<ProCamera2D>().HorizontalFollowSmoothness,
                targetCamera.GetComponent<ProCamera2D>().VerticalFollowSmoothness);
        targetCamera.GetComponent<ProCamera2D>().HorizontalFollowSmoothness = 0;
        targetCamera.GetComponent<ProCamera2D>().VerticalFollowSmoothness = 0;


        print("加载：进行快速的移动");
        SolratroToolsAwait.Wait(0.05f, () =>
        {
            if (sceneName != null && sceneName != "")
            {
                targetCamera.GetComponent<ProCamera2DNumericBoundaries>().TopBoundary =
                    PlayerPrefs.GetFloat("SceneRelifeCameraAreaTop");
                targetCamera.GetComponent<ProCamera2DNumericBoundaries>().BottomBoundary =
                    PlayerPrefs.GetFloat("SceneRelifeCameraAreaBottom");
                targetCamera.GetComponent<ProCamera2DNumericBoundaries>().LeftBoundary =
                    PlayerPrefs.GetFloat("SceneRelifeCameraAreaLeft");
                targetCamera.GetComponent<ProCamera2DNumericBoundaries>().RightBoundary =
                    PlayerPrefs.GetFloat("SceneRelifeCameraAreaRight");

                print("加载：进行摄像机边界的判定");

                try
                {
                    // Treats the third character as a digit: its char code minus 48 gives the
                    // digit, and minus 1 more gives a zero-based door, so '3' (51) keeps door 2. A
                    // name shorter than three characters throws, and the catch then deactivates
                    // every door.
                    ClosedRoom(sceneName[2] - 1 - 48);
                }
                catch
                {
                    ClosedRoom(-1);
                    print("无需开启房间");
                }
            }
            else
            {
                ClosedRoom(-1);
                print("无需开启房间");
            }


            print("加载：读取当前存档信息");
            SolratroToolsAwait.Wait(0.16f, () =>
            {
                targetCamera.GetComponent<ProCamera2D>().HorizontalFollowSmoothness = cameraSmoothness.x;
                targetCamera.GetComponent<ProCamera2D>().VerticalFollowSmoothness = cameraSmoothness.y;

                print("加载：进行缓动恢复");
            });
        });
    }
}

/*
 * Writes the assigned story asset as Unicode JSON into a fixed D-drive folder, with the file named
 * after the asset.
 */
using UnityEngine;

public class ExportScriptableToJson : MonoBehaviour
{
    [SerializeField] private StoryTextScriptableObject scriptableObject;
    

    private void OutputJson()
    {
        SaveWithJson.Instance.SaveToJsonUnicode(scriptableObject, "D://StoryJson/" + scriptableObject.name + ".json");
    }
    
    
}

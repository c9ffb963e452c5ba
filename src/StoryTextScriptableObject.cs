/*
 * Holds story lines as a list of speaker names and texts.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Text/StoryText")]
public class StoryTextScriptableObject : ScriptableObject
{
    public List<string> characterName;
    public List<string> storyText;


}

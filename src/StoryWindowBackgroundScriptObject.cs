/*
 * Holds the story window's panel, background and line sprites as three arrays.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SolratroTools/Text/StoryWindowBackground")]
public class StoryWindowBackgroundScriptObject : ScriptableObject
{
    [SerializeField]
    public Sprite[] backgroundPanel;
    [SerializeField]
    public Sprite[] backgroundSprite;
    [SerializeField]
    public Sprite[] backgroundLine;
}

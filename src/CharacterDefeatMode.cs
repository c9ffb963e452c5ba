/*
 * Subscribes to the character's defeat event in Start. On defeat it disables the ProCamera2D
 * component, then asks SolratroToolsAwait to reload the active scene by its build index after 3
 * seconds.
 */
using UnityEngine;
using DG.Tweening;
using SolratroAdventure;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.SceneManagement;

public class CharacterDefeatMode : MonoBehaviour
{
    [SerializeField] private ProCamera2D proCamera2d = null;
    [SerializeField] private Character character = null;

    void Start()
    {
        if (character == null) character = this.GetComponent<Character>();
        character.eventDefeat += PlayerDefeat;
    }
    private void PlayerDefeat()
    {
        proCamera2d.enabled = false;

        SolratroToolsAwait.Wait(3f, () =>
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); return;
        });

    }
}

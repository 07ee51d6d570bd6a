/*
 * NGUI click handler that loads the saved game.
 */
using UnityEngine;
using Life;

public class LoadButton : MonoBehaviour
{
    void OnClick()
    {
        SaveLoad.Load();
    }
}

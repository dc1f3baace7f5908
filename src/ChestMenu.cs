/*
 * Switches the chest panel between its empty look on restart and its full look once a chest is
 * earned, keeping exactly one of the two objects active.
 */
using UnityEngine;

public class ChestMenu : MonoBehaviour {

    public GameObject ChestFull;
    public GameObject ChestEmpty;

    public void RestartChestPanel()
    {
        ChestFull.SetActive(false);
        ChestEmpty.SetActive(true);
    }

    public void ChestEarned()
    {
        ChestEmpty.SetActive(false);
        ChestFull.SetActive(true);
    }
}

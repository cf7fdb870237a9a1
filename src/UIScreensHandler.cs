/*
 * Shows only the screen at index and hides the rest; an index outside the array hides all of them.
 */
using UnityEngine;

public class UIScreensHandler : MonoBehaviour
{
    public GameObject[] screens;

    public void setScreen(int index)
    {
        for (int i = 0; i < screens.Length; i++)
        {
            screens[i].SetActive(i == index);
        }
    }
}

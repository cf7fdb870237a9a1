/*
 * Awake publishes this instance in the static numberHandler; DoneInstruction loads the scene whose
 * build index sceneNumber holds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneNumberHandler : MonoBehaviour
{
    public static SceneNumberHandler numberHandler;
    public int sceneNumber;

    void Awake()
    {
        numberHandler = this;
    }

    public void DoneInstruction()
    {
        SceneManager.LoadScene(sceneNumber);
    }
}

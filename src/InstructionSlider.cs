/*
 * Runs a tutorial whose pages are objects in three parallel arrays, with count as the current page
 * index. NextAnim reveals the next page and swipes; PrevAnim restores the earlier page. After the
 * last page, "InstructionDone" is saved and the scene handler is told.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionSlider : MonoBehaviour
{
    public Animator anim;
    /// <summary>
    /// All three arrays are indexed by page, so each needs at least four entries for the index 3
    /// used below.
    /// </summary>
    public GameObject[] Arrow, Panel, Bullit;
    public int count;
    public Text txt;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        

    }

    public void NextAnim()
    {
        if (count == 0)
        {
            Arrow[1].SetActive(true);
            Panel[1].SetActive(true);
            Bullit[1].SetActive(false);
        }


        if (count == 1)
        {
            Arrow[2].SetActive(true);
            Panel[2].SetActive(true);
            Bullit[2].SetActive(false);
        }


        if (count == 2)
        {
            Arrow[3].SetActive(true);
            Panel[3].SetActive(true);
            Bullit[3].SetActive(false);
            txt.text = "Play";
        }

        // From count 2 this reaches 3, so the finish block runs on the same call that showed page
        // 3, and count wraps to 0.
        count += 1;

        if (count >= 3)
        {
            foreach (GameObject go in Arrow)
            {
                go.SetActive(false);
            }
            count = 0;
            PlayerPrefs.SetInt("InstructionDone", 1);
            SceneNumberHandler.numberHandler.DoneInstruction();
            txt.text = "Done";
        }

        anim.SetTrigger("LeftSwipe");
        
    }

    public void PrevAnim()
    {
        if (count == 1)
        {
            Arrow[0].SetActive(true);
            Panel[0].SetActive(true);
            Bullit[1].SetActive(true);
        }
        if (count == 2)
        {
            Arrow[1].SetActive(true);
            Panel[1].SetActive(true);
            Bullit[2].SetActive(true);
        }
        if (count == 3)
        {
            Arrow[2].SetActive(true);
            Panel[2].SetActive(true);
            Bullit[3].SetActive(true);
            txt.text = "Next";
        }


        // No animator trigger fires here, unlike NextAnim.
        count -= 1;
    }
}

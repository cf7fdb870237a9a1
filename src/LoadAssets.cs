/*
 * On enable, shows a loading image, stacks the large images vertically and downloads an XML game
 * list. Its Android entries fill parallel arrays of store links, thumbnail URLs, large-image URLs
 * and titles, which are also saved to PlayerPrefs. Coroutines then download icons and large images
 * into those slots. A game button selects an entry, slides ImagesParent toward it in Update and
 * stores its link for OpenSelectedUrl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;


public class LoadAssets : MonoBehaviour
{
    public string[] URL;
    public string FeatureURL;
    public string[] OpenURL;
    public string FeatureOpenURL;
    public string[] thumbUrl;
    public string[] GameTitle;
    public Text GameTitleText;
    public RawImage Feature;
    public RawImage[] LargeGame;
    public Image[] IconImages;
    public GameObject[] LargeImage;
    public Texture2D FeatureTex;
    public Texture2D[] Tex;
    public RectTransform Panel, Cell;
    public GameObject ItemPrefeb;

    string SelectedURL = string.Empty;
    public int columnCount = 1;
    int counter, counter2;
    public GameObject[] GamesIcon;
    public GameObject[] Selecter;
    public Animator anim;
    public GameObject anrdoid, ios;
    public float[] position;
    public float Rect_Position = 550;
    public float Rect_Move_Speed = 10;
    float targetPosition;
    bool changePosition = false;
    /// <summary>
    /// Holds how far ChangetoFit last widened Panel on each side, so the next call can undo it
    /// first.
    /// </summary>
    float widenedBy;
    public RectTransform ImagesParent;
    public GameObject LoadingImage;
    public Animator animImage;


    private void DisableAnimator()
    {
        animImage.enabled = false;
    }

    private void DisableLoading()
    {
        LoadingImage.SetActive(false);
        // The loading image hides 6.1 s after enable, and its animator is disabled 2.1 s later,
        // 8.2 s after enable.
        Invoke("DisableAnimator", 2.1f);
    }




    void OnEnable()
    {
        LoadingImage.SetActive(true);
        Invoke("DisableLoading", 6.1f);
        for (int i = 0; i < LargeGame.Length; i++)
        {
            print("i is : " + i + " Psoition :" + i * Rect_Position);
            // With Rect_Position 550, the image at i = 2 sits at local y = 1100.
            LargeGame[i].transform.localPosition = new Vector3(0, i * Rect_Position, 0);
        }

        StartCoroutine(LoadingRequirements());
    }

    IEnumerator LoadingRequirements()
    {

        // This runs before the arrays are rebuilt, so Panel is sized from the URL length already
        // present at this point.
        ChangetoFit();

        string url = "https://games.example/MoreGames.xml";
        // The "In" trigger fires 5 seconds later whether or not the download has finished.
        StartCoroutine(WaitofLoad(anim));
        WWW www = new WWW(url);
        yield return www; // WWW download (do not catch errors)!

        // Проверяем, успешно ли скачалась страница
        if (www.error == null)
        {
            Debug.Log("Loaded following XML " + www.data);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.data);
            // This count sizes every parallel array, so index i names the same game in URL,
            // OpenURL, thumbUrl, GameTitle and Tex.
            int ArrayLength = xmlDoc.SelectNodes("MoreGames/Android/Game").Count;
            URL = new string[ArrayLength];
            Tex = new Texture2D[ArrayLength];
            IconImages = new Image[ArrayLength];
            OpenURL = new string[ArrayLength];
            thumbUrl = new string[ArrayLength];
            GameTitle = new string[ArrayLength];

            ProcessGames(xmlDoc.SelectNodes("MoreGames/Android/Game"));

            anrdoid.SetActive(true);

            // Thumbnails go to GameLinks and large images to GetGamesLinks and GetFeature;
            // GameLinks and GetGamesLinks both write Tex[i], so whichever finishes last leaves its
            // texture there.
            for (int i = 0; i < URL.Length; i++)
            {
                StartCoroutine(GameLinks(thumbUrl[i], i));
            }

            for (int i = 0; i < ArrayLength; i++)
            {
                StartCoroutine("GetGamesLinks", i);
            }


            for (int counter = 0; counter < URL.Length; counter++)
                StartCoroutine(GetFeature(counter));
        }

        // Если есть ошибки, то выводим "Произошла ошибка + error.
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    void ProcessGames(XmlNodeList nodes)
    {
        // counter2 restarts at 0 so the arrays fill from the first slot, and PlayerPrefs keys
        // share that index, e.g. "Thumb0", "Thumb1".
        counter2 = 0;
        foreach (XmlNode node in nodes)
        {

            PlayerPrefs.SetString("PlayStoreLink" + counter2, node.SelectSingleNode("PlayStoreLink").InnerText);
            PlayerPrefs.SetString("Thumb" + counter2, node.SelectSingleNode("Thumb").InnerText);
            PlayerPrefs.SetString("Large" + counter2, node.SelectSingleNode("Large").InnerText);

            if (counter < URL.Length)
            {

                OpenURL[counter2] = node.SelectSingleNode("PlayStoreLink").InnerText;
                thumbUrl[counter2] = node.SelectSingleNode("Thumb").InnerText;
                URL[counter2] = node.SelectSingleNode("Large").InnerText;
                GameTitle[counter2] = node.SelectSingleNode("Title").InnerText;
                counter2++;
            }

        }
    }

    public void ChangetoFit()
    {

        Debug.Log(Panel.rect);
        // The widening of the last enable is taken back first, so the panel does not keep growing.
        Panel.offsetMin = new Vector2(Panel.offsetMin.x + widenedBy - 40 * URL.Length, Panel.offsetMin.y);
        Panel.offsetMax = new Vector2(Panel.offsetMax.x - widenedBy + 40 * URL.Length, Panel.offsetMax.y);
        widenedBy = 40 * URL.Length;

    }

    IEnumerator GetGamesLinks(int Index)
    {
        string url = URL[Index];
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        // The 1×1 texture is only a placeholder that the downloaded image replaces.
        www.LoadImageIntoTexture(texture);
        Tex[Index] = texture;
        Debug.Log("Counter =" + Index);
    }

    IEnumerator GetFeature(int counter)
    {
        string url = URL[counter];
        Texture2D textureFeature = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(textureFeature);
        // FeatureTex ends up holding whichever download finished last, while each call also sets
        // its own LargeGame slot.
        FeatureTex = textureFeature;
        LargeGame[counter].texture = FeatureTex;
    }

    public void OnFeatureClick(int index)
    {

        Application.OpenURL(OpenURL[index]);

    }

    public bool IsLiftPanel = false;
    float TargetPos;
    public float Rect_Target_Position;
    void Update()
    {
        if (IsLiftPanel)
        {
            // X is pinned each frame, and Y moves toward targetPosition by at most Rect_Move_Speed
            // units per second.
            ImagesParent.localPosition = new Vector3(-92.19424f, Mathf.MoveTowards(ImagesParent.localPosition.y, targetPosition, Time.deltaTime * Rect_Move_Speed), 0);
            Debug.Log("Parent pos is : " + ImagesParent.position.y);
            // MoveTowards lands exactly on the target, so this equality ends the slide.
            if (ImagesParent.localPosition == new Vector3(-92.19424f, targetPosition, 0))
            {
                IsLiftPanel = false;
            }
        }
    }

    public void OnClicked(string button)
    {

        // Button values are 1-based: "3" gives index 2, and with Rect_Target_Position 500 the
        // target y is 500 * 2 + 20 = 1020.
        int index = int.Parse(button);
        index--;

        IsLiftPanel = true;

        targetPosition = (Rect_Target_Position * index) + 20;

        Debug.Log("Index id :" + index + " position is : " + targetPosition);

        SelectedURL = OpenURL[index];
        GameTitleText.text = GameTitle[index];
        ButtonSelecter(index);
    }

    public void OpenSelectedUrl()
    {
        Application.OpenURL(SelectedURL);
    }


    IEnumerator GameLinks(string url, int i)
    {
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(texture);
        Tex[i] = texture;
        // The sprite takes a 160×101 pixel region from the texture's bottom-left corner, with its
        // pivot at bottom-left.
        GamesIcon[i].GetComponent<Image>().sprite = Sprite.Create(Tex[i], new Rect(0, 0, 160, 101), new Vector2(0, 0));
    }

    public void CloseApp()
    {
        // Pending DisableLoading and DisableAnimator calls are dropped before switching to screen
        // 0.
        CancelInvoke();
        FindObjectOfType<UIScreensHandler>().setScreen(0);
        print("QuitApp");
    }

    IEnumerator WaitofLoad(Animator anim)
    {
        yield return new WaitForSeconds(5);
        anim.SetTrigger("In");

    }

    /// <summary>
    /// All selector markers are hidden, then only the one at i is shown.
    /// </summary>
    public void ButtonSelecter(int i)
    {
        foreach (GameObject OBJ in Selecter)
        {
            OBJ.SetActive(false);
        }

        Selecter[i].SetActive(true);
    }

    /// <summary>
    /// Activates obj after 0.2 seconds.
    /// </summary>
    IEnumerator waitAnimationOut(GameObject obj)
    {
        yield return new WaitForSeconds(0.2f);
        obj.SetActive(true);
    }


    /// <summary>
    /// Deactivates obj after 0.5 seconds.
    /// </summary>
    IEnumerator waitAnimationIn(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.SetActive(false);
    }

}

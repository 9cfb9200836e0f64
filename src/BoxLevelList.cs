/*
 * Paged level picker that shows the unlocked levels levelPerPage at a time, each as a clone of the
 * first child of listLevel, and starts the chosen level. It opens on the last page on every
 * enable, paging wraps both ways, and ButtonLevel clicks reach PlayGame through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxLevelList : MonoBehaviour
{
    public GameObject listLevel;

    public Text textPage;

    public int levelPerPage = 9;

    int indexPage = 1;

    int totalPage = 1;

    void OnEnable ()
    {
        CallStart ();
    }

    public void CallStart ()
    {
        // Float division lets a partial page count: with 20 unlocked and 9 per page, 20/9 ≈ 2.22
        // rounds up to 3 pages, and the view opens on page 3.
        totalPage = Mathf.CeilToInt (Modules.levelUnlocked / (float)levelPerPage);
        indexPage = totalPage;
        textPage.text = indexPage.ToString ();
        UpdateLevelInPage ();
    }

    void UpdateLevelInPage ()
    {
        int levelInPage = levelPerPage;
        if (indexPage == totalPage) {
            // The last page holds the remainder, so 20 % 9 gives 2 levels. A remainder of 0 means
            // the last page is full, so 18 unlocked still shows 9.
            levelInPage = Modules.levelUnlocked % levelPerPage;
        }
        if (levelInPage == 0) {
            levelInPage = levelPerPage;
        }

        //delete first
        for (int i = 1; i < listLevel.transform.childCount; i++) {
            Destroy (listLevel.transform.GetChild (i).gameObject);
        }

        for (int i = 0; i < levelInPage; i++) {
            GameObject buttonLevel = listLevel.transform.GetChild (0).gameObject;
            if (i > 0) {
                buttonLevel = Instantiate (listLevel.transform.GetChild (0).gameObject, listLevel.transform);
            }
            // On page 3, button i = 1 gives (3-1)*9 + 2 = 20.
            int levelShow = (indexPage - 1) * levelPerPage + (i + 1);

            buttonLevel.GetComponent<ButtonLevel> ().level = levelShow;
            buttonLevel.GetComponent<ButtonLevel> ().objSend = transform.gameObject;

            buttonLevel.transform.GetChild (1).GetComponent<Text> ().text = levelShow.ToString ();
        }
    }

    public void ButNextPage ()
    {
        indexPage++;
        if (indexPage > totalPage) {
            indexPage = 1;
        }
        textPage.text = indexPage.ToString ();
        UpdateLevelInPage ();
    }

    public void ButBackPage ()
    {
        indexPage--;
        if (indexPage < 1) {
            indexPage = totalPage;
        }
        textPage.text = indexPage.ToString ();
        UpdateLevelInPage ();
    }

    public void ButClose ()
    {
        transform.GetComponent<Animator> ().Play ("BoxHide");
    }

    public void PlayGame (int level)
    {
        ButClose ();
        Modules.levelSelected = level;
        Modules.gameManager.SetPlayScene ();
        Modules.gameManager.ButResetClick ();
        Modules.indexScene = 1;
    }
}

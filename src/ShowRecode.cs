/*
 * Each time its object is enabled, refreshes the main menu's record rows for Menu1.selectedLevel
 * from PlayerPrefs: best score text plus cup, life and carrot badges.
 */
using UnityEngine;

public class ShowRecode : MonoBehaviour {

    #region Unity Methods

    private void OnEnable ()
    {
        // One row per cupRecord entry; bestScore, lifeRecode and carrotCollectRecode are indexed
        // with the same i. Keys join prefix, level and row, so level 2 row 3 reads "best23". A
        // flag of 1 picks sprite 1; anything else, including a missing key, picks sprite 0.
        for (int i = 0; i < Menu1._mainmenu.cupRecord.Length; i++)
        {
            Menu1._mainmenu.bestScore[i].text = PlayerPrefs.GetInt("best" + Menu1.selectedLevel + i).ToString();
            if (PlayerPrefs.GetInt("cup" + Menu1.selectedLevel + i) == 1)
            {
                Menu1._mainmenu.cupRecord[i].sprite = Menu1._mainmenu.cupRecodeSpr[1];
            }
            else
            {
                Menu1._mainmenu.cupRecord[i].sprite = Menu1._mainmenu.cupRecodeSpr[0];
            }

            if (PlayerPrefs.GetInt("life" + Menu1.selectedLevel + i) == 1)
            {
                Menu1._mainmenu.lifeRecode[i].sprite = Menu1._mainmenu.lifeRecodeSpr[1];
            }
            else
            {
                Menu1._mainmenu.lifeRecode[i].sprite = Menu1._mainmenu.lifeRecodeSpr[0];
            }

            if (PlayerPrefs.GetInt("carrot" + Menu1.selectedLevel + i) == 1)
            {
                Menu1._mainmenu.carrotCollectRecode[i].sprite = Menu1._mainmenu.carrotCollectRecodeSpr[1];
            }
            else
            {
                Menu1._mainmenu.carrotCollectRecode[i].sprite = Menu1._mainmenu.carrotCollectRecodeSpr[0];
            }

        }
    }
    #endregion
}

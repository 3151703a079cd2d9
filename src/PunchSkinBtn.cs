/*
 * A punch skin button. It passes the old and new index to IllustratedBook, stores the new index as
 * current, refreshes the player's punch sprites and saves the index.
 */
using UnityEngine;

public class PunchSkinBtn : MonoBehaviour 
{
    public int nPunchSkinIndex;
    
    public void OnClickPunchSkinChangeBtn()
    {
        Debug.Log(nPunchSkinIndex);
        IllustratedBook.instance.UpdateBtnSelected(DataManager.Instance.nCurrentPunchIndex, nPunchSkinIndex);
        DataManager.Instance.nCurrentPunchIndex = nPunchSkinIndex;
        PlayerManager.Instance.UpdatePunchSprite();
        DataManager.Instance.SaveData(DataManager.Instance.nCurrentPunchIndex, "nCurrentPunchIndex");
    }
}

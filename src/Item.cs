/*
 * A short-lived pooled pickup that returns itself to ObjectPoolManager after one second and pays
 * out its reward when it is disabled. OnEnable resets the index and timer, callers then set
 * nItemIndex and may call OnActiveFairy to move the item and restart the timer, and OnDisable
 * grants by index.
 */
using UnityEngine;

public class Item : MonoBehaviour
{

    public int nItemIndex;



    float fTime;

    // Update is called once per frame
    public void Update()
    {
        fTime -= Time.deltaTime;
        if (fTime <= 0)
        {
            Singleton<ObjectPoolManager>.Instance.Free(gameObject);
        }
    }


    public void OnEnable()
    {
        // The value 5 matches no case in OnDisable, so an item whose index is never set gives
        // nothing when it is freed.
        nItemIndex = 5;
        transform.position = new Vector3(4.5f, -1f, -1f);
        fTime = 1;
    }

    public void OnActiveFairy(Vector3 pos)
    {
        transform.localPosition = pos;
        fTime = 1.0f;
    }

    public void OnDisable()
    {
        switch (nItemIndex)
        {
            case 0:

                DataManager.Instance.AddJewel(5);
                DataManager.Instance.SaveData(DataManager.Instance.nJewel, "nJewel");
                StageManager.Instance.UpdateGoldLabel();
                StageManager.Instance.UpdateJuwelLabel();
                break;
            case 1:
                DataManager.Instance.AddBunnoPotion();
                BunnoBtn.instance.UpdateBunnoBtn();
                break;
            case 2:
                DataManager.Instance.AddSpeedPotion();
                SpeedBtn.instance.UpdateSpeedBtn();
                break;
            case 3:
                DataManager.Instance.AddDropPotion();
                DropBtn.instance.UpdateDropBtn();
                break;
            default:
                break;

        }

    }

}

/*
 * Shows a reward preview for one of three packages. Awake publishes the instance, and Init waits
 * for DataManager, sets the title and close texts, clears the skin message and hides the page.
 * OnClickActiveReward fills four icon slots and their count labels for the chosen package, adds a
 * skin message for the two skin packages, and then shows the page. OnClickClosePage hides the page
 * again.
 */
using UnityEngine;
using System.Collections;

public class PriminumSerRewardPage : MonoBehaviour 
{
    public static PriminumSerRewardPage instance;
    public UILabel TextLabel;
    public UILabel CloseLabel;
    
    public UITexture texture1;
    public UITexture texture2;
    public UITexture texture3;
    public UITexture texture4;
    public UILabel CountLabel1;
    public UILabel CountLabel2;
    public UILabel CountLabel3;
    public UILabel CountLabel4;

    public UILabel SkinMessageLabel;

    void Awake()
    {
        instance = this;
        StartCoroutine (Init ());
    }

    IEnumerator Init() 
    {
        while (!DataManager.Instance) 
        {
            yield return new WaitForEndOfFrame ();
        }

        TextLabel.text = DataManager.Instance.GetLanguage(320);
        CloseLabel.text = DataManager.Instance.GetLanguage(214);
        SkinMessageLabel.text = string.Empty;

        gameObject.SetActive (false);
        transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
        yield return null;
    }

    /// <summary>
    /// An index outside 1 to 3 leaves the slots as the last call set them, but still shows the
    /// page.
    /// </summary>
    public void OnClickActiveReward(int nIndex)
    {
        switch(nIndex)
        {
            case 1:
                texture1.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[4].texture;
                CountLabel1.text = "X 1000";
                texture2.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[1].texture;
                // The slot 2 size is set in every case because an earlier call may have left the
                // other size: 64 here, 128 for packages 2 and 3.
                texture2.GetComponent<UIWidget>().width = 64;
                texture2.GetComponent<UIWidget>().height = 64;
                CountLabel2.text = "X 40";
                texture3.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[3].texture;
                CountLabel3.text = "X 40";
                texture4.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[2].texture;
                CountLabel4.text = "X 40";
                // Cleared here so that a skin message from an earlier package does not stay on
                // screen.
                SkinMessageLabel.text = string.Empty;
            break;
            case 2:
                // Packages 2 and 3 put a skin's idle frame in slot 1 and move the index-4 icon to
                // slot 2.
                texture1.mainTexture = SpriteManager.Instance.GetChatacterSprite("skinevy")[0].texture;
                CountLabel1.text = "X 1";
                texture2.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[4].texture;
                texture2.GetComponent<UIWidget>().width = 128;
                texture2.GetComponent<UIWidget>().height = 128;
                CountLabel2.text = "X 1000";
                texture3.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[3].texture;
                CountLabel3.text = "X 55";
                texture4.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[2].texture;
                CountLabel4.text = "X 55";
                SkinMessageLabel.text = DataManager.Instance.GetLanguage(48) + " " + DataManager.Instance.GetLanguage(323);  
            break;
            case 3:
                texture1.mainTexture = SpriteManager.Instance.GetChatacterSprite("skinathena")[0].texture;
                CountLabel1.text = "X 1";
                texture2.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[4].texture;
                texture2.GetComponent<UIWidget>().width = 128;
                texture2.GetComponent<UIWidget>().height = 128;
                CountLabel2.text = "X 1000";
                // Package 3 swaps the order of icons 2 and 3 compared with package 2.
                texture3.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[2].texture;
                CountLabel3.text = "X 70";
                texture4.mainTexture = SpriteManager.Instance.GetSpriteJRBY()[3].texture;
                CountLabel4.text = "X 70";
                SkinMessageLabel.text = DataManager.Instance.GetLanguage(43) + " " + DataManager.Instance.GetLanguage(323);
            break;
            default:
            break;
        }

        // The page is shown only after every slot is filled.
        gameObject.SetActive(true);
    }
    public void OnClickClosePage()
    {
        gameObject.SetActive(false);
    }
}

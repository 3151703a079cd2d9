/*
 * While active, grants one DataManager bonus chosen by nBuddyNumber, swaps between two sprites
 * every half second, and after a lifetime set by the same number switches itself off and tells
 * BuddyManager. OnEnable writes the bonus and restarts the lifetime clock. OnDisable zeroes the
 * same field, so any way the object is deactivated also removes its bonus. For a number outside
 * 1–4, no bonus is set and the object never expires, but it still animates.
 */
using UnityEngine;

public class FreeBuddy : MonoBehaviour
{
    public static FreeBuddy instance;

    public int nBuddyNumber;    // 1:공격, 2:크리티컬, 3:골드, 4:잡화
    public Sprite sprite1;
    public Sprite sprite2;

    /// <summary>
    /// fTime counts seconds since the last enable. fDelay counts toward the next sprite swap, and
    /// bChange records which sprite is showing.
    /// </summary>
    float fTime;
    bool bChange;
    float fDelay;

    void Awake()
    {
        instance = this;
    }

    public void OnEnable()
    {
        // Only fTime is reset, so a re-enabled buddy gets its full lifetime again, while the
        // sprite timer carries on where it stopped.
        fTime = 0;
        switch (nBuddyNumber)
        {
            case 1:
                // The field is assigned, not added to, so enabling the same type twice still
                // leaves 25, not 50.
                DataManager.Instance.fAddBuddyAttackRate = 25;
               break;
            case 2:
               DataManager.Instance.fAddBuddyCriticalRat = 20;
               break;
            case 3:
               DataManager.Instance.fAddBuddyGoldRat = 20;
               break;
            case 4:
               DataManager.Instance.fAddBuddyAllPotion = 20;
               break;
            default:
               break;
        }
    }

    public void OnDisable()
    {
        switch (nBuddyNumber)
        {
            case 1:
                DataManager.Instance.fAddBuddyAttackRate = 0;
                break;
            case 2:
                DataManager.Instance.fAddBuddyCriticalRat = 0;
                break;
            case 3:
              DataManager.Instance.fAddBuddyGoldRat = 0;
               break;
            case 4:
                DataManager.Instance.fAddBuddyAllPotion = 0;
              break;
            default:
              break;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        fDelay += Time.deltaTime;
        // fDelay is reset to 0 rather than reduced by 0.5, so time past the threshold is dropped.
        // At 60 fps, the sprite swaps about every 31 frames.
        if (fDelay > 0.5f)
        {
            bChange = !bChange;
            if (bChange)
            {
                transform.GetComponent<SpriteRenderer>().sprite = sprite1;
            }
            else
            {
                transform.GetComponent<SpriteRenderer>().sprite = sprite2;
            }

            fDelay = 0;
        }

        // Lifetimes are 110, 300, 500 and 600 seconds of Time.deltaTime, which is scaled time, for
        // numbers 1 to 4.
        switch (nBuddyNumber)
        {
            case 1:
                fTime += Time.deltaTime;
                if (fTime > 110)
                {
                    // SetActive(false) runs OnDisable, which clears the bonus before BuddyManager
                    // is told. Update then stops, so the notice fires once per activation.
                    this.gameObject.SetActive(false);
                    BuddyManager.instance.DisActiveBuddy1();
                }
                break;
            case 2:
                fTime += Time.deltaTime;
                if (fTime > 300)
                {
                    this.gameObject.SetActive(false);
                    BuddyManager.instance.DisActiveBuddy2();
                }
                break;
            case 3:
                fTime += Time.deltaTime;
                if (fTime > 500)
                {
                    this.gameObject.SetActive(false);
                    BuddyManager.instance.DisActiveBuddy3();
                }
                break;
            case 4:
                fTime += Time.deltaTime;
                if (fTime > 600)
                {
                    this.gameObject.SetActive(false);
                    BuddyManager.instance.DisActiveBuddy4();
                }
                break;
            default:
                break;
        }
    }
}

/*
 * Makes any new first touch on the screen trigger one player attack.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonClickScript : MonoBehaviour
{
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the Began phase counts, so holding a finger down does not repeat the attack.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                PlayerManager.Instance.OnClickAttack();

            }
        }

    }
}

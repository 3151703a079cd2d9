/*
 * Spins the object around Z at 800 degrees per second, only while its UISprite is enabled.
 */
using UnityEngine;
public class ActiveEffect : MonoBehaviour {
    UISprite sprite;
    float fZrotation; // 발사각 Z 회전값.
    void Awake() {
        sprite = this.GetComponent<UISprite>();

    }
    void Update () {// 공이 회전하는..
        
        if(sprite.enabled) {
            fZrotation -= 800 * Time.deltaTime;
            // Resets after one full turn so the angle stays bounded.
            if (fZrotation < -360) {
                fZrotation = 0;
            }
            transform.rotation = Quaternion.Euler(0, 0, fZrotation);
        }
    }
}

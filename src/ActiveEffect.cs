using UnityEngine;
public class ActiveEffect : MonoBehaviour {
    UISprite temp;
    float fZrotation; // 발사각 Z 회전값.
    void Awake() {
        temp = this.GetComponent<UISprite>();

    }
    void Update () {// 공이 회전하는..
        
        if(temp.enabled) {
            fZrotation -= 800 * Time.deltaTime;
            if (fZrotation < -360) {
                fZrotation = 0;
            }
            transform.rotation = Quaternion.Euler(0, 0, fZrotation);
        }
    }
}

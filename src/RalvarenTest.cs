/*
 * Sends coupon redemptions through MadRalvarenRest and handles the reply. CouponUse serializes the
 * coupon and user id to JSON and posts it under _post_id, storing that id in _cur_post_id.
 * OnResponse is subscribed in Start and accepts only a reply whose id matches, then clears
 * _cur_post_id so a repeated reply is ignored.
 */
using UnityEngine;
using System;

public class RalvarenTest : MonoBehaviour {
    public class CouponResponse {
        public bool success;
        public int detail;
        public string item;
    }

    public class Coupon {
        public string coupon;
        public string userId;
    }

    public static RalvarenTest instance;

	// Use this for initialization


	void Awake () {
        instance = this;
    }

    private int _cur_post_id = 0;

    [SerializeField]
    private int _post_id = 12345;

	void Start () {

        MadRalvarenRest.Instance.OnRalvarenResponse += OnResponse;




    }

    void OnResponse(int id, string resJson)
    {
        if(resJson == null)
        {
            Debug.Log("resJson is null");
        }

        if (_cur_post_id != id) // 최종 요청사항의 응답만 사용
        {
            Debug.Log("이미 처리가 되었습니다. : " + id);
            return;
        }
        _cur_post_id = 0; // 응답처리를 했다 라고 저장
        Debug.Log("id = " + id + " resJson = " + resJson);

        CouponResponse Res = new CouponResponse();
        Res = JsonUtility.FromJson<CouponResponse>(resJson);
        if (null == Res)
            return;

        if (true == Res.item.Equals("쥬얼100개"))
        {
            DataManager.Instance.AddJewel(100);
        }
    }

    public void CouponUse(string CouponString, string UserIDString)
    {
        // Every request uses the same fixed id, so _cur_post_id only shows whether a reply is
        // still awaited, not which request it answers.
        _cur_post_id = _post_id; // 글키를 만들어놓기

        Coupon request = new Coupon();
        request.coupon = CouponString;
        request.userId = UserIDString;
        string json = JsonUtility.ToJson(request, false);
        Debug.Log(json);
        MadRalvarenRest.Instance.post(_cur_post_id, "confirmCoupon", json);
    }
}

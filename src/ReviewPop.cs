/*
 * The store-review popup shown once after the first win over boss 4: review opens the store page.
 */
using UnityEngine;

public class ReviewPop : MonoBehaviour
{
	public static ReviewPop instance;

	public void Awake()
	{
		instance = this;
		gameObject.SetActive(false);
	}

	public void OnReviewActive()
	{
		gameObject.SetActive(true);
	}

	public void OnClickReviewBtn()
	{
		Application.OpenURL(globalVal.reviewUrl);
		gameObject.SetActive(false);
	}

	public void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}

/*
 * The page of a skin piece drawn in the shop: adds the piece and shows the skin with its piece
 * count. The piece that completes a skin makes it owned and starts StageManager's skin reward
 * event, whose popup closes this page through OnCloseSkinReward.
 */
using UnityEngine;

public class SkinPieceRewardPage : MonoBehaviour
{
	public static SkinPieceRewardPage instance;
	public UITexture SkinTexture;
	public UILabel SkinNameLabel;
	public UILabel PieceLabel;

	public void Awake()
	{
		instance = this;
		gameObject.SetActive(false);
	}

	public void OnClickSkinReward(int nSkinIndex)
	{
		int nPiece = DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Piece;
		if (DataManager.Instance.dicCharacterSkinPiece[nSkinIndex] < nPiece)
			DataManager.Instance.dicCharacterSkinPiece[nSkinIndex]++;
		DataManager.Instance.SaveData(DataManager.Instance.ConvertDictionryToArray(DataManager.Instance.dicCharacterSkinPiece, DataManager.Instance.characterSkinSheet.dataArray.Length), "arCharacterSkinPiece");

		SkinTexture.mainTexture = SpriteManager.Instance.GetChatacterSprite(DataManager.Instance.characterSkinSheet.dataArray[nSkinIndex].Skinname)[0].texture;
		SkinNameLabel.text = DataManager.Instance.GetLanguage(nSkinIndex > 50 ? nSkinIndex + 480 : nSkinIndex);
		PieceLabel.text = DataManager.Instance.dicCharacterSkinPiece[nSkinIndex] + " / " + nPiece;
		gameObject.SetActive(true);

		if (DataManager.Instance.dicCharacterSkinPiece[nSkinIndex] >= nPiece && !DataManager.Instance.arSkin[nSkinIndex])
		{
			DataManager.Instance.UpdateCharacterSkinState(nSkinIndex, false);
			DataManager.Instance.bEventState = true;
			StageManager.Instance.StartCoroutine(StageManager.Instance.BossRewardEvent(nSkinIndex));
		}
		IllustratedBook.instance.UpdateSkinData();
	}

	public void OnCloseSkinReward()
	{
		gameObject.SetActive(false);
		DataManager.Instance.BlindSetting(false);
	}
}

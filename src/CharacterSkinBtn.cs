/*
 * A skin cell of the collection book: opens its skin (IllustratedBook sets nCharacterSkinIndex).
 */
using UnityEngine;

public class CharacterSkinBtn : MonoBehaviour
{
	public int nCharacterSkinIndex;

	public void OnClickCharacterSkinBtn()
	{
		IllustratedBook.instance.UpdateSkinPiece(nCharacterSkinIndex);
	}
}

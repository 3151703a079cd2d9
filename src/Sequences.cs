/*
 * Builds a timed sequence on one target: it rises while rotating, then flattens, while sliding
 * along X the whole time. The whole sequence then plays forward and back twice.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// NOTE :: Check Demo prefab from DOTween :: Sequences.
/// 
/// Sequences allow you to place tweens in a timed sequence so that you can handle complex animations with ease.
/// 
/// NB: if you want to animate UI elements, to create a Sequence use UISequence instead of DOTween.Sequence,
/// since when included in Sequences TimeScale speeds (normal/unscaled) must be synched. In all other cases UISequence works exactly the same as normal Sequences.
/// For more info read http://dotween.demigiant.com/documentation.php#uiSequence
/// </summary>
public class Sequences : MonoBehaviour
{
  public Transform target;

  private void Start()
  {
    Sequence mySequence = DOTween.Sequence();
    // Appended at time 0, so it moves Y to 2 over seconds 0 to 1.
    mySequence.Append(target.DOMoveY(2, 1));
    // Join starts the rotation at the same time as the previous append, also over seconds 0 to 1.
    mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
    // Appended after the first step, so it scales Y to 0.2 over seconds 1 to 2.
    mySequence.Append(target.DOScaleY(0.2f, 1));
    // `Duration()` reads 2 at this point, so the relative +4 X move is inserted at 0 and spans the
    // whole sequence.
    mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());
    // Start a 4 loops yoyo on the whole sequence
    mySequence.SetLoops(4, LoopType.Yoyo);
  }
}

/*
 * Animates two cubes with the same endless back-and-forth motion, one through a Transform shortcut
 * and one through the generic `DOTween.To` getter and setter.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// NOTE :: Check Demo prefab from DOTween :: Basics.
/// 
/// DOTween makes it easy to create tweens through a series of shortcuts that mimic built-in animation methods
/// For example, the Transform shortcut allows you to write: transform.DOMoveX(50, 1); instead of the longer DOTween.To(()=> transform.position, x=> transform.position = x, new Vector3(50,0,0), 1);
/// By using the .SetRelative() and .SetLoops() methods of tweens, you can create looping animations easily
/// </summary>
public class Basics : MonoBehaviour
{
  public Transform cubeA;
  public Transform cubeB;

  private void Start()
  {
    // Sets recycling off, safe mode on, and logging for errors only.
    DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

    // Shortcuts
    cubeA.DOMove(new Vector3(-2, 2, 0), 1)
      .SetRelative()
      .SetLoops(-1, LoopType.Yoyo);

    // Using non-transform objects (requires DOTween.To usage)
    DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
      .SetRelative()
      .SetLoops(-1, LoopType.Yoyo);
  }
}

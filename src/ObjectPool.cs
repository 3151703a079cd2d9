/*
 * Holds one pool's settings: source object, idle instances, maximum amount and folder.
 */
using System.Collections.Generic;
using UnityEngine;


public class ObjectPool
{
	public GameObject source;
	public List<GameObject> unusedList = new List<GameObject>();
	public int maxAmount;
	public GameObject folder;
}

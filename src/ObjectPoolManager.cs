/*
 * Pools of the objects the game spawns again and again. Once DataManager is ready, each pool loads
 * its source from Resources/Pool, makes maxAmount copies in its folder and puts them aside inactive
 * (each copy is enabled once on creation). Get hands out an unused copy, active, making one more
 * when none is left; Free deactivates a copy and takes it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
	[HideInInspector]
	public bool bInit;

	private string[] arPoolName = { "Player", "punch", "enemy", "Boss", "Enemy99", "Gold", "DamageText", "HitFX", "UIItem", "GoldBuddyFist" };
	private int[] arMaxAmount = { 1, 20, 2, 2, 3, 14, 30, 20, 5, 10 };
	private Dictionary<string, ObjectPool> dicPool = new Dictionary<string, ObjectPool>();

	void Start()
	{
		StartCoroutine(Init());
	}

	IEnumerator Init()
	{
		while (!DataManager.Instance || !DataManager.Instance.bReady)
		{
			yield return new WaitForEndOfFrame();
		}
		for (int i = 0; i < arPoolName.Length; i++)
		{
			ObjectPool pool = new ObjectPool();
			pool.source = Resources.Load<GameObject>("Pool/" + arPoolName[i]);
			pool.maxAmount = arMaxAmount[i];
			pool.folder = new GameObject(arPoolName[i]);
			pool.folder.transform.SetParent(transform, false);
			dicPool.Add(arPoolName[i], pool);
			for (int j = 0; j < pool.maxAmount; j++)
			{
				pool.unusedList.Add(Create(pool));
			}
		}
		bInit = true;
	}

	GameObject Create(ObjectPool pool)
	{
		GameObject obj = (GameObject)Instantiate(pool.source, pool.folder.transform);
		obj.name = pool.folder.name;
		obj.SetActive(false);
		return obj;
	}

	public GameObject Get(string name)
	{
		ObjectPool pool = dicPool[name];
		GameObject obj;
		if (pool.unusedList.Count > 0)
		{
			obj = pool.unusedList[0];
			pool.unusedList.RemoveAt(0);
		}
		else
		{
			obj = Create(pool);
		}
		obj.SetActive(true);
		return obj;
	}

	public void Free(GameObject obj)
	{
		ObjectPool pool = dicPool[obj.name];
		obj.SetActive(false);
		if (!pool.unusedList.Contains(obj))
			pool.unusedList.Add(obj);
	}
}

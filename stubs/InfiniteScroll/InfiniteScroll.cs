// Stand-in for the uGUI InfiniteScroll helper (InfiniteScroll, IInfiniteScrollSetup): makes its row copies at Start and hands them to the setup components; the list is not scrolled here.
using System;
using UnityEngine;
using UnityEngine.Events;

public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
	void OnUpdateItem(int itemCount, GameObject obj);
}

public class InfiniteScroll : MonoBehaviour
{
	[Serializable]
	public class OnItemChangeEvent : UnityEvent<int, GameObject> { }

	// the row template and how many copies of it are made
	public GameObject itemBase;
	public int instantateItemCount = 9;

	public OnItemChangeEvent onUpdateItem = new OnItemChangeEvent();

	// the height of one row
	public float ItemScale
	{
		get
		{
			RectTransform rect = itemBase == null ? null : itemBase.GetComponent<RectTransform>();
			return rect == null ? 0f : rect.sizeDelta.y;
		}
	}

	void Start()
	{
		if (itemBase == null)
			return;
		GameObject[] items = new GameObject[instantateItemCount];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = Instantiate(itemBase);
			items[i].transform.SetParent(transform, false);
			items[i].transform.localPosition = new Vector3(0f, -ItemScale * i, 0f);
			items[i].SetActive(true);
		}
		itemBase.SetActive(false);
		foreach (IInfiniteScrollSetup setup in GetComponents<IInfiniteScrollSetup>())
			setup.OnPostSetupItems();
		for (int i = 0; i < items.Length; i++)
			onUpdateItem.Invoke(i, items[i]);
	}
}

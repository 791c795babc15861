using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI
{
	/// <summary>
	/// Horizontal list of cells cloned from prefabSource: RefreshCells shows totalCount cells and
	/// hands each its entry of objectsToFill through the cell's Init(object).
	/// </summary>
	public class CustomHorizontalScrollView : MonoBehaviour
	{
		public GameObject prefabSource;
		public RectTransform content;
		public int totalCount;
		public object[] objectsToFill;

		private readonly List<GameObject> cells = new List<GameObject>();

		// A list shown again lays out its cells anew (a refresh waiting while it was hidden was dropped).
		private void OnEnable()
		{
			if (objectsToFill != null)
			{
				RefreshCells();
			}
		}

		public void RefreshCells()
		{
			Transform parent = content != null ? content : transform;
			for (int i = 0; i < totalCount; i++)
			{
				if (i == cells.Count)
				{
					cells.Add(null);
				}
				// A cell destroyed since the last refresh is made again.
				if (cells[i] == null)
				{
					cells[i] = Instantiate(prefabSource, parent, false);
				}
				cells[i].SetActive(true);
				foreach (MonoBehaviour behaviour in cells[i].GetComponents<MonoBehaviour>())
				{
					MethodInfo init = behaviour.GetType().GetMethod("Init", new[] { typeof(object) });
					if (init != null)
					{
						init.Invoke(behaviour, new[] { objectsToFill[i] });
					}
				}
			}
			for (int i = totalCount; i < cells.Count; i++)
			{
				if (cells[i] != null)
				{
					cells[i].SetActive(false);
				}
			}
		}
	}
}

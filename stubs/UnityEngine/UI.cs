// Stand-in for Unity's UI (Image, Button, Text, GridLayoutGroup) and UnityEvent: images keep their
// colour and sprite, a button's onClick is invoked by the host, the grid lays out its active children.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
			{
				call();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray())
			{
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		[Serializable]
		public class ButtonClickedEvent : Events.UnityEvent { }

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	/// <summary>While enabled, places its active children in rows of constraintCount cells from the top left.</summary>
	public class GridLayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
		public int constraintCount = 8;

		void LateUpdate()
		{
			int k = 0;
			foreach (Transform child in transform.children)
			{
				if (!child.gameObject.activeSelf)
				{
					continue;
				}
				int col = k % constraintCount, row = k / constraintCount;
				child.localPosition = new Vector3(padding.left + col * (cellSize.x + spacing.x) + cellSize.x / 2f, -(padding.top + row * (cellSize.y + spacing.y) + cellSize.y / 2f), child.localPosition.z);
				k++;
			}
		}
	}
}

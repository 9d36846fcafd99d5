/*
 * Drags this object to the mouse's world position and disables the linked button once the drag
 * strays over 0.5 units from its start. The button is re-enabled one frame-end after release or
 * exit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
public class DrawMove : MonoBehaviour {

	[SerializeField] Button _button;

	Vector2 v1 = Vector2.zero;
	Vector2 moveto;

	public void OnMouseDrag () {
		moveto = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// Vector2.zero stands for "no start point yet", so the start is recorded only on the first
		// drag frame while the button is enabled.
		if(_button.interactable == true && v1 == Vector2.zero)
        {
			v1 = moveto;
		}


		float distance = Vector2.Distance(v1, moveto);
		if (distance > 0.5f)
			_button.interactable = false;
		
		gameObject.transform.position = moveto;
	}
	
	private void OnMouseUp()
	{
		StartCoroutine(ActiveButton());
	}

    private void OnMouseExit()
    {
		StartCoroutine(ActiveButton());
	}

    IEnumerator ActiveButton()
    {
		yield return new WaitForEndOfFrame();
		v1 = Vector2.zero;
		_button.interactable = true;
	}
}

/*
 * Shrinks the pressed element to its x scale divided by 1.2 and restores it on release; scale 1
 * becomes about 0.83.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonHoverScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler 
{
	/// <summary>
	/// Static: every instance shares this one stored value.
	/// </summary>
	static float OrignalScale = 0;

	public void OnPointerDown (PointerEventData eventData)
	{
		OrignalScale = gameObject.transform.localScale.x;
		gameObject.transform.localScale = new Vector3 (OrignalScale / 1.2f, OrignalScale / 1.2f, 0);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		gameObject.transform.localScale = new Vector3 (OrignalScale, OrignalScale, 0);
	}

}

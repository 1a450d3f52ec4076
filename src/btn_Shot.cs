/*
 * Receives pointer-down events on its UI object but does nothing with them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class btn_Shot : MonoBehaviour,IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
       
    }
}

/*
 * Collects every UIListItemContainer among this object's children at Awake and adds each one to
 * the serialized scroll list.
 */
using UnityEngine;

public class UICredits : MonoBehaviour {
    [SerializeField] private UIScrollList list;
    
    private void Awake() {
        UIListItemContainer[] items = GetComponentsInChildren<UIListItemContainer>();
        foreach(UIListItemContainer item in items) {
            list.AddItem(item);
        }

    }
}

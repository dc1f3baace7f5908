/*
 * Turns a comma-separated string value into a set of list items under the scroll view's content.
 * Each change first sends every current item back to an inactive queue. It then takes items from
 * that queue and instantiates a new one from the prefab only when the queue is empty, so item
 * objects are reused across updates. Each item gets this binding's context and one split entry as
 * its path.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class ListComponentBinding : ComponentBinding<ScrollRect, string>
{
  public ListItemComponentBinding prefab;
  public Transform scrollContent;

  private List<ListItemComponentBinding> listItems = new List<ListItemComponentBinding>();
  private Queue<ListItemComponentBinding> inactivePool = new Queue<ListItemComponentBinding>();

  protected override void Awake()
  {
    base.Awake();
  }

  private ListItemComponentBinding GetItemPrefab()
  {
    // Pooled items come back inactive, and CreateListObjects re-parents them and turns them on
    // again.
    if (inactivePool.Count > 0)
    {
      return inactivePool.Dequeue();
    }
    return Instantiate(prefab);
  }

  private void ReturnItemPrefab(ListItemComponentBinding item)
  {
    item.gameObject.SetActive(false);
    inactivePool.Enqueue(item);
  }

  private void CreateListObjects(string newValue)
  {
    if (String.IsNullOrEmpty(newValue))
    {
      return;
    }
    // Split keeps empty entries, so "a,,b" gives three items with paths "a", "" and "b".
    String[] newValues = newValue.Split(',');
    foreach (var item in newValues)
    {
      ListItemComponentBinding newItem = GetItemPrefab();
      newItem.transform.SetParent(scrollContent.transform);
      listItems.Add(newItem);

      newItem.transform.localPosition = Vector3.zero;
      newItem.transform.localScale = Vector3.one;
      newItem.ComponentContext = this.context;
      newItem.ContextPath = item;
      newItem.gameObject.SetActive(true);
    }
    // Prevent list from filling screen if there are too few items:
    scrollContent.GetComponent<LayoutGroup>().CalculateLayoutInputVertical();
  }

  private void ClearListObjects()
  {
    foreach (var item in listItems)
    {
      item.transform.SetParent(null);
      ReturnItemPrefab(item);
    }
    listItems.Clear();
  }

  protected override void OnValueChanged(string newValue)
  {
    // Clearing first puts every old item back in the pool before new ones are taken, so a new list
    // of the same length creates no objects.
    ClearListObjects();
    CreateListObjects(newValue);
  }
}

// Stand-in for the uGUI infinite-scroll component (a horizontal row of recycled item cells), in the
// form the game's copy has: CreatDefaultItem() builds DefaultItemCount items under this object from
// itemPrototype (blank items when there is none), calls OnPostSetupItems() on the object's
// IInfiniteScrollSetup components, then raises onUpdateItem(index, item) for each item.
// Compiled into the game assembly because it calls the game's IInfiniteScrollSetup.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class InfiniteScroll : UIBehaviour
{
    [Serializable]
    public class OnItemPositionChange : UnityEvent<int, GameObject>
    {
    }

    // The item to copy for each cell.
    public RectTransform itemPrototype;

    // How many cells CreatDefaultItem builds.
    public int DefaultItemCount = 7;

    public OnItemPositionChange onUpdateItem = new OnItemPositionChange();

    readonly List<GameObject> items = new List<GameObject>();

    // The width of one cell.
    public float ItemScale
    {
        get { return itemPrototype != null ? itemPrototype.sizeDelta.x : 0f; }
    }

    // Builds the cells again (a second call replaces the first call's cells and sets up again).
    public void CreatDefaultItem()
    {
        float scale = ItemScale;
        InfiniteScrollItems.Build(this, itemPrototype, items, DefaultItemCount, i => new Vector2(scale * i, 0f));
        InfiniteScrollItems.PostSetup(this);
        InfiniteScrollItems.UpdateAll(onUpdateItem, items);
    }
}

// What both scroll components share: building the cells, and calling the game's setup hooks.
internal static class InfiniteScrollItems
{
    internal static void Build(Component owner, RectTransform prototype, List<GameObject> items, int count, Func<int, Vector2> place)
    {
        foreach (GameObject old in items)
        {
            if (old != null)
            {
                old.SetActive(false);
                UnityEngine.Object.Destroy(old);
            }
        }
        items.Clear();
        for (int i = 0; i < count; i++)
        {
            GameObject item;
            if (prototype != null)
            {
                item = UnityEngine.Object.Instantiate(prototype.gameObject);
            }
            else
            {
                item = new GameObject("Item");
            }
            item.name = item.name + " " + i;
            item.transform.SetParent(owner.transform, false);
            ((RectTransform)item.transform).anchoredPosition = place(i);
            item.SetActive(true);
            items.Add(item);
        }
        if (prototype != null)
        {
            // The prototype itself is only a pattern.
            prototype.gameObject.SetActive(false);
        }
    }

    internal static void PostSetup(Component owner)
    {
        foreach (IInfiniteScrollSetup setup in owner.GetComponents<IInfiniteScrollSetup>())
        {
            setup.OnPostSetupItems();
        }
    }

    internal static void UpdateAll(UnityEvent<int, GameObject> onUpdateItem, List<GameObject> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            onUpdateItem.Invoke(i, items[i]);
        }
    }
}

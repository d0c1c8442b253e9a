// Stand-in for the game's two-row variant of the uGUI infinite-scroll component: SetData(list)
// keeps the list; the first call builds DefaultItemCount cells under this object from itemPrototype
// (blank cells when there is none), two to a column, and calls OnPostSetupItems() on the object's
// IInfiniteScrollSetup components; every call then raises onUpdateItem(index, cell) for each cell.
// Cells past the end of the list are the game's to hide. Compiled into the game assembly because it
// calls the game's IInfiniteScrollSetup.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class InfiniteScrollDoubleRow : UIBehaviour
{
    [Serializable]
    public class OnItemPositionChange : UnityEvent<int, GameObject>
    {
    }

    // The item to copy for each cell.
    public RectTransform itemPrototype;

    // How many cells are built (the pool the list is shown through).
    public int DefaultItemCount = 12;

    public OnItemPositionChange onUpdateItem = new OnItemPositionChange();

    readonly List<GameObject> items = new List<GameObject>();

    // The list last given to SetData.
    public IList Data { get; private set; }

    public void SetData(object data)
    {
        Data = data as IList;
        if (items.Count == 0)
        {
            Vector2 size = itemPrototype != null ? itemPrototype.sizeDelta : Vector2.zero;
            InfiniteScrollItems.Build(this, itemPrototype, items, DefaultItemCount, i => new Vector2(size.x * (i / 2), -size.y * (i % 2)));
            InfiniteScrollItems.PostSetup(this);
        }
        InfiniteScrollItems.UpdateAll(onUpdateItem, items);
    }
}

/*
 * Orders BELPlayerItem lists by inserting each item into a new list at the position Compare picks
 * under a GlobalData.SortType. CreateTime and Default give ascending created_at, and Point gives
 * descending jacket point.
 */
using System.Collections.Generic;

namespace Game.Common.Api.Model
{
	public class SortPlayerItemList : IComparer<BELPlayerItem>
    {
        GlobalData.SortType sortType;

        public SortPlayerItemList()
        {
        }

        public SortPlayerItemList(GlobalData.SortType sortType)
		{
            this.sortType = sortType;
        }

        /// <summary>
        /// Leaves the input list untouched and returns a new one; a null list throws when
        /// enumerated.
        /// </summary>
        public static List<BELPlayerItem> SortPlayerItem(List<BELPlayerItem> list, GlobalData.SortType type)
		{
            List<BELPlayerItem> newList = new List<BELPlayerItem>();
            SortPlayerItemList sorter = new SortPlayerItemList(type);
            foreach (BELPlayerItem require in list)
            {
                CheckAndInsert(newList, sorter, require);
            }
            return newList;
        }

        /// <summary>
        /// Inserts info before the first element for which Compare(existing, info) is 1, otherwise
        /// appends it. For created_at 5, 3 and 8: 5 starts the list, 3 goes before 5, and 8 finds
        /// no larger element and is appended, giving 3, 5, 8.
        /// </summary>
        private static void CheckAndInsert(List<BELPlayerItem> newList, SortPlayerItemList sorter, BELPlayerItem info)
        {
            for (int i = 0; i < newList.Count; i++)
            {
                BELPlayerItem replace = newList[i];
                int result = sorter.Compare(replace, info);
                if (result == 1)
                {
                    newList.Insert(i, info);
                    return;
                }
                else if (result == 0)
                {
                    continue;
                }
            }

            newList.Add(info);
        }

        /// <summary>
        /// For the three listed types it returns only 1 or -1, so equal keys take the else branch.
        /// Any other sortType leaves 0, so every item is appended and input order is kept.
        /// </summary>
        public int Compare(BELPlayerItem A, BELPlayerItem B)
        {
            int rel = 0;
            switch (sortType)
            {
                case GlobalData.SortType.CreateTime:
                    if (A.created_at > B.created_at)
                    {
                        rel = 1;
                    }
                    else
                    {
                        rel = -1;
                    }
                    break;
                // Signs are reversed: an existing item with more points gives -1. A new item
                // therefore lands before the first item with equal or fewer points, ahead of its
                // equals.
                case GlobalData.SortType.Point:
                    if (A.jacketMaterial.jacket_point > B.jacketMaterial.jacket_point)
                    {
                        rel = -1;
                    }
                    else
                    {
                        rel = 1;
                    }
                    break;
                case GlobalData.SortType.Default:
                    if (A.created_at > B.created_at)
                    {
                        rel = 1;
                    }
                    else
                    {
                        rel = -1;
                    }
                    break;
            }
            return rel;
        }
    }
}

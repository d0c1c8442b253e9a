/*
 * Fills the rare grid of the collection sheet. GachaCollectionSheet passes its rarity 2 list and
 * starts SetRareData as a coroutine. Each material becomes a GachaCollectionSheetItem with the R
 * frame, and its id is appended to the object name. The grid's width is then set from the number
 * of cells.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Game.Api.Model.PlayerSignIn;
using Game.Common.MasterEntities;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.Api.Model;
using Game.Common.Assetbundle;
using Game.Common.Scroll;
using Game.Common.Factory;
using System.Collections.Generic;

namespace Game.Main.Gacha
{
    public class GachaCollectionSheetPart : GridDisplay
    {
        public GameObject rareGrid;

        List<GameObject> rareList = new List<GameObject>();

        int width = 178;
        int height = 178;

        void Start()
        {
        }

        public IEnumerator SetRareData(List<BELGachaCollectionMeterial> gachaCollectionMaterialList)
        {
            foreach (BELGachaCollectionMeterial item in gachaCollectionMaterialList)
            {
                GameObject rareItem = GameObjectFactory.Create("Game/Main/Gacha/Prefab/GachaCollectionSheetItem", rareGrid.transform);
                // Appending the id gives each cell a distinct name, e.g. material 42 gets "42"
                // added to the end of its name.
                rareItem.name = rareItem.name + item.id.ToString();
                GachaCollectionSheetItem rareItemScript = rareItem.GetComponent<GachaCollectionSheetItem>();
                rareItemScript.isSuperRare = false;
                rareItemScript.SetData(item);
                rareList.Add(rareItem);
            }

            SetHorizontalContainerWidth(rareGrid, width, height, rareList.Count, 5);
            // The only yield comes after all cells are built, so the whole job is done in the
            // coroutine's first step.
            yield return 1;
        }
    }   
}
